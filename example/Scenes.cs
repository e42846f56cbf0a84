// The host's part for the engine stand-in: builds each scene that the game loads by name out of
// GameObjects and the project's components with their inspector values, and hands in the guy's
// contacts, since no physics engine finds them. It builds no scenery beyond what the components
// look up. The world is seen by an orthographic camera at z -10 that shows 5 units above and below.
extern alias part;
using System.Text.RegularExpressions;
using Quantized.Game.Languages;
using UnityEngine;

/// <summary>
/// Program hands Build to Host as its scene builder, so every scene loaded by name is made here
/// from new GameObjects.
/// </summary>
public static class Scenes {
    /// <summary>
    /// level_select is also the scene that NextLevel gives after the last level of the last zone.
    /// </summary>
    public const string logo = "logo", menu = "menu", popup = "popup", levelSelect = "level_select";
    public const string adGame = "Pebble Hop";

    /// <summary>
    /// A level name must match the pattern, so both numbers are single digits at fixed places. For
    /// "2_level_7", scene[0] is '2' and scene[8] is '7', which gives Level(2, 7). Any other name
    /// only logs an error and builds nothing.
    /// </summary>
    public static void Build(string scene) {
        if (scene == logo) Logo();
        else if (scene == menu) Menu();
        else if (scene == popup) PartPopup();
        else if (scene == levelSelect) LevelSelect();
        else if (Regex.IsMatch(scene, "^[1-3]_level_[1-8]$")) Level(scene[0] - '0', scene[8] - '0');
        else Debug.LogError("there is no scene " + scene);
    }

    /// <summary>
    /// The parent is set before localPosition, so (x, y) is relative to the parent when one is
    /// given and a world position otherwise. The z coordinate is always 0.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// The collider is always 1 deep, so it spans the z 0 plane where Make puts every object.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, Transform parent = null) {
        GameObject g = Make(name, x, y, parent);
        g.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return g;
    }

    // A tappable menu button: collider, press animation, click sound and picture.
    static T Button<T>(string name, float x, float y, Transform parent = null) where T : Button {
        // Every button is 1.5 wide and 1 high.
        GameObject g = Box(name, x, y, 1.5f, 1, parent);
        g.AddComponent<Animation>();
        g.AddComponent<AudioSource>();
        g.AddComponent<Renderer>().material.mainTexture = new Texture2D();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Make leaves the camera at z 0, so the next line moves it to z -10. The MainCamera tag is
    /// what Camera.main relies on when Program lists tap positions.
    /// </summary>
    static GameObject Camera(float y) {
        GameObject g = Make("camera", 0, y);
        g.transform.position = new Vector3(0, y, -10);
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        return g;
    }

    // A camera with the game's music, which looks at the object tagged as the guy.
    static Camerra MusicCamera(float y) {
        // The music object sits at the origin apart from the camera, and the Camerra reaches it
        // through its music field.
        GameObject music = Make("music", 0, 0);
        music.tag = Tags.gameMusic;
        music.AddComponent<AudioSource>();
        Camerra camerra = Camera(y).AddComponent<Camerra>();
        camerra.music = music;
        return camerra;
    }

    /// <summary>
    /// The fade-in runs for 0.5 after a 0.5 offset. The fade-out starts disabled, because GuyHit
    /// enables it with eventStop set to load the next scene.
    /// </summary>
    static void Fades() {
        Fade fadeIn = Make("fade in", 0, 0).AddComponent<Fade>();
        fadeIn.fadeDirection = Fade.FadeDirection.fadeIn;
        fadeIn.time = 0.5f;
        fadeIn.offsetStartTime = 0.5f;
        Fade fadeOut = Make("fade out", 0, 0).AddComponent<Fade>();
        fadeOut.fadeDirection = Fade.FadeDirection.fadeOut;
        fadeOut.time = 0.5f;
        fadeOut.offsetStartTime = 0;
        fadeOut.enabled = false;
    }

    /// <summary>
    /// Only English entries exist, so FindText returns null for any other language. The keys
    /// continue, failed and pause are the same names that Window gives as screenName.
    /// </summary>
    static void Languages() {
        LanguageManager manager = Make("languages", 0, 0).AddComponent<LanguageManager>();
        manager.entries = new[] {
            new LanguageManager.Entry { key = "continue", language = SystemLanguage.English, text = "Level complete" },
            new LanguageManager.Entry { key = "failed", language = SystemLanguage.English, text = "Level failed" },
            new LanguageManager.Entry { key = "pause", language = SystemLanguage.English, text = "Pause" },
            new LanguageManager.Entry { key = "exit", language = SystemLanguage.English, text = "Guy Hop" },
        };
    }

    /// <summary>
    /// LogoFinish is given the menu scene and a menuTime of 2.
    /// </summary>
    static void Logo() {
        Camera(0);
        Fades();
        Languages();
        LogoFinish finish = Make("logo", 0, 0).AddComponent<LogoFinish>();
        finish.jumpToScene = menu;
        finish.menuTime = 2;
    }

    static void Menu() {
        MusicCamera(0);
        // This empty object has only the guy's tag, so the MusicCamera has an object to look at.
        Make("guy", 0, -2).tag = Tags.guy;
        Fades();
        Languages();

        Button<ButtonPlay>("play", 0, 1).sceneToGo = levelSelect;
        // ButtonMusic and ButtonSound each get a texture for their off state.
        Button<ButtonMusic>("music", -3, -2).mOffTexture = new Texture2D();
        Button<ButtonSound>("sound", -1, -2).mOffTexture = new Texture2D();
        Button<ButtonMoreGames>("more", 1, -2);
        ButtonGameExiter exit = Button<ButtonGameExiter>("exit", 3, -2);
        exit.nameQGame = "Hop";
        exit.skin = new GUISkin();
        // The exit window's rectangles are in GUI pixels, and the inner ones are relative to
        // position.
        exit.position = new Rect(200, 90, 400, 300);
        exit.positionImage = new Rect(20, 20, 100, 100);
        exit.positionQGame = new Rect(130, 40, 250, 40);
        exit.positionButtonExit = new Rect(40, 200, 120, 60);
        exit.positionButtonContinue = new Rect(240, 200, 120, 60);

        // MainMenu gets its own GUI rectangles, separate from the world buttons above.
        MainMenu main = Make("main menu", 0, 0).AddComponent<MainMenu>();
        main.buttonPlay = new Rect(325, 100, 150, 80);
        main.buttonMusic = new Rect(100, 340, 120, 80);
        main.buttonSound = new Rect(260, 340, 120, 80);
        main.buttonMoreGames = new Rect(420, 340, 120, 80);

        // The game's popup: banner, exit and market buttons under the object tagged Popup.
        GameObject popupParent = Make("Popup", 0, 3);
        // Popup is a literal tag string, not one from Tags.
        popupParent.tag = "Popup";
        popupParent.AddComponent<Animation>();
        GameObject banner = Box("popup", 0, 0, 4, 1.5f, popupParent.transform);
        banner.AddComponent<Renderer>();
        Publicity publicity = banner.AddComponent<Publicity>();
        publicity.gameName = adGame;
        Button<PopupButtonExit>("popup exit", 3, 0.5f, popupParent.transform);
        Button<PopupButtonMarket>("popup market", 3, -0.5f, popupParent.transform);
    }

    // The popup part's own popup: the banner and its show, exit and market objects.
    static void PartPopup() {
        Camera(0);
        // The types marked part:: come from the assembly under the extern alias part. They are not
        // the game's own Publicity used in Menu.
        GameObject parent = Make("Popup", 0, 0);
        parent.AddComponent<Animation>();
        Box("popup", 0, 0, 4, 2, parent.transform).AddComponent<Renderer>();
        // FindChild returns the box made on the previous line.
        parent.transform.FindChild("popup").gameObject.AddComponent<part::Publicity>();
        Box("show", 0, -3, 2, 1, parent.transform).AddComponent<part::PopupShow>();
        Box("exit", 3, 2, 1, 1, parent.transform).AddComponent<part::PopupExit>();
        // The market button is set to the android shop version.
        Box("market", 0, 2, 1, 1, parent.transform).AddComponent<part::PopupMarket>().shopVersion = part::ShopVersion.android;
    }

    static void LevelSelect() {
        Camera(0);
        Fades();
        Languages();

        // There are three selected views at x -2, 0 and 2. Each one sits above the zone button
        // with the same index, which is built further down.
        ZoneLevelSelected[] views = new ZoneLevelSelected[3];
        for (int i = 0; i < 3; i++) {
            GameObject view = Make("selected " + (i + 1), -2 + i * 2, -3.5f);
            view.AddComponent<Renderer>();
            views[i] = view.AddComponent<ZoneLevelSelected>();
        }

        ZoneGroup[] zones = new ZoneGroup[3];
        for (int i = 0; i < 3; i++) {
            // Every zone starts at x 20, the same x as the begin marker under the mover. The end
            // marker is at x 0.
            GameObject zone = Make("zone " + (i + 1), 20, 0);
            zones[i] = zone.AddComponent<ZoneGroup>();
            // The group names are 1_level, 2_level and 3_level, which are the prefixes of the
            // level scene names.
            zones[i].groupName = (i + 1) + "_level";
            for (int n = 1; n <= 8; n++) {
                // The eight buttons form a 4 x 2 grid. The column (n - 1) % 4 gives x -4.5, -1.5,
                // 1.5 or 4.5, and the integer row (n - 1) / 4 gives y 1.5 or -1. For n = 6, x is
                // -1.5 and y is -1.
                SceneButton button = Button<SceneButton>("button_" + n, -4.5f + (n - 1) % 4 * 3, 1.5f - (n - 1) / 4 * 2.5f, zone.transform);
                button.sceneNumber = n;
                Transform t = button.transform;
                // Each button gets children with these exact names under its own transform.
                Make("locked", 0, 0, t).AddComponent<Renderer>();
                Make("screwTable", 0, -0.6f, t).AddComponent<Renderer>();
                GameObject screws = Make("scewLabel", 0, -0.6f, t);
                screws.AddComponent<Renderer>();
                screws.AddComponent<TextMesh>();
                Make("txt", 0, 0, t).AddComponent<TextMesh>();
                Make("txt_New", 0, 0.4f, t);
            }
        }

        GameObject mover = Make("zones", 0, 0);
        Make("begin", 20, 0, mover.transform);
        Make("end", 0, 0, mover.transform);
        ZoneMover zoneMover = mover.AddComponent<ZoneMover>();
        zoneMover.zones = zones;
        zoneMover.buttons = new ButtonZone[3];
        for (int i = 0; i < 3; i++) {
            ButtonZone button = Button<ButtonZone>("zone button " + (i + 1), -2 + i * 2, -4);
            button.zone = zoneMover;
            // Zone numbers count from 1, while the arrays count from 0.
            button.numberZoneGroup = i + 1;
            button.selectedView = views[i];
            zoneMover.buttons[i] = button;
        }

        Button<ButtonBack>("back", -6, 4).backScene = menu;

        ButtonPlay timeAtack = Button<ButtonPlay>("time attack", 6, 4);
        // Time attack always starts at the first level of the first zone.
        timeAtack.sceneToGo = "1_level_1";
        GameObject best = Make("best time", 0, -0.6f, timeAtack.transform);
        best.AddComponent<TextMesh>();
        // The cover is not a child of the button, but it sits at the same world point (6, 4).
        GameObject cover = Make("cover", 6, 4);
        cover.AddComponent<Renderer>();
        best.AddComponent<BestTimeAtackScore>().cover = cover;
    }

    /// <summary>
    /// Examples: (1, 3) gives 1_level_4, (1, 8) gives 2_level_1, and (3, 8) gives level_select.
    /// </summary>
    public static string NextLevel(int zone, int level) {
        return level < 8 ? zone + "_level_" + (level + 1) : zone < 3 ? (zone + 1) + "_level_1" : levelSelect;
    }

    // A level with each element of play. The guy stands on the floor at (0, 0.4).
    static void Level(int zone, int level) {
        // With the camera at y 2, the view spans y -3 to 7.
        Camerra camera = MusicCamera(2);
        GameObject controler = Box("controler", 0, 0, 16, 9.6f, camera.transform);
        // As the camera's child at local z 5, the controler's box sits at world z -5 and moves
        // with the camera.
        controler.transform.localPosition = new Vector3(0, 0, 5);
        controler.AddComponent<ControlerPac>();
        Fades();
        Languages();
        // The floor's top is at y 0, so the guy's sphere of radius 0.4 at y 0.4 rests exactly on
        // it.
        Box("floor", 0, -0.5f, 40, 1);

        GameObject guy = Make("guy", 0, 0.4f);
        guy.tag = Tags.guy;
        guy.AddComponent<Rigidbody>();
        guy.AddComponent<SphereCollider>().radius = 0.4f;
        GuyStarter starter = guy.AddComponent<GuyStarter>();
        // GuyStarter gets the same next scene that NextLevel gives the screw window below.
        starter.nextLevelName = NextLevel(zone, level);
        // With menuScene set to level_select, the windows' exit buttons return to level select.
        guy.AddComponent<GuyHit>().menuScene = levelSelect;
        guy.AddComponent<GuySound>();
        guy.AddComponent<GuyStreak>();
        // GuyAnim and GuyBubleRotate find this child by the name Hero.
        Hero(guy.transform);
        Make("Trail", 0, 0, guy.transform).AddComponent<TrailRenderer>();

        // This is a second body with its own Hero, parked far below the view at y -20.
        GameObject shotDie = Make("shot die", 0, -20);
        shotDie.AddComponent<Rigidbody>();
        shotDie.AddComponent<GuyShotDie>();
        Hero(shotDie.transform);

        Box("glue", -8, 2, 1, 4).AddComponent<GlueWall>();
        Box("slide", 8, 2, 1, 4).AddComponent<SlideWall>();
        GameObject spiral = Make("spiral", -4, 5);
        spiral.AddComponent<SphereCollider>().radius = 1;
        spiral.AddComponent<Spiral>().rotationSpeed = 0.5f;
        Box("box", 4, 5, 2, 2).AddComponent<RotateBox>();
        // The jumper pad is 0.5 high and centred at 0.25, so its top is at y 0.5 on the floor.
        // Jumper launches along its up only when the contact is within 45 degrees of it.
        Box("jumper", -4, 0.25f, 2, 0.5f).AddComponent<Jumper>();
        Box("track", -11, 1, 1, 2).AddComponent<Track>().isTrackZone = true;
        Box("jelly", 6, 0.5f, 2, 1).AddComponent<WaveSloow>();
        // The wave starts at y -6, below the view. WaweMove gets an offset time of 5 and a speed
        // of 0.2, and WaveDie sits on the same object.
        GameObject wave = Box("wave", 0, -6, 40, 2);
        WaweMove waweMove = wave.AddComponent<WaweMove>();
        waweMove.offSetTime = 5;
        waweMove.speed = 0.2f;
        wave.AddComponent<WaveDie>();
        // The enemy is 1 high and centred at y 0.5, so it stands on the floor between the guy and
        // the jelly.
        Box("enemy", 2.5f, 0.5f, 0.5f, 1).AddComponent<Enemy>();

        // The count of 3 matches the three screws made below.
        Make("screw count", 0, 0).AddComponent<ScrewCount>().count = 3;
        // The values are read as (x, y) pairs: (1.5, 1), (-2, 3) and (3, 3).
        float[] screws = { 1.5f, 1, -2, 3, 3, 3 };
        for (int i = 0; i < 3; i++) {
            GameObject screw = Box("screw" + (i + 1), screws[i * 2], screws[i * 2 + 1], 0.3f, 0.3f);
            // The screws are triggers, so Contact sends them OnTriggerEnter and OnTriggerExit
            // instead of collisions.
            screw.collider.isTrigger = true;
            screw.AddComponent<Screw>();
        }
        Box("exit", 10, 1, 1, 2).AddComponent<Exiter>();

        TimeAtack time = Make("time attack", 0, 0).AddComponent<TimeAtack>();
        time.positionCurrentTime = new Rect(350, 10, 100, 40);
        time.startWaitTime = 1;
        WindowScew windowScew = Make("window screw", 0, 0).AddComponent<WindowScew>();
        windowScew.nextSceneName = NextLevel(zone, level);
        // endLevel is true only for the eighth level of a zone.
        windowScew.endLevel = level == 8;
        windowScew.nextZongeGroup = zone;
        // There are three windows, one for each InfoWindow type, and the names double as their
        // screenName.
        Window("continue", InfoWindow.Type.continues);
        Window("failed", InfoWindow.Type.failed);
        Window("pause", InfoWindow.Type.pause);

        Scenery();

        Make("new gui", 0, 0).AddComponent<Camera_newGUI>();
        Make("CameraNewGUI", 0, 0).AddComponent<Camera>();
        // The rating panel's controller: "show" puts it in 5Stars_on.
        Make("5StarsPanel", 0, 0).AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { stateOfBool = { ["show"] = "5Stars_on" } };
    }

    // A water surface of 4 x 3 vertices, a flag whose animation starts after 2 s and birds heard
    // after 2 s.
    static void Scenery() {
        // The water's grid has columns at i % 4 * 2, so x is 0, 2, 4 or 6. Its rows are at i / 4,
        // so z is 0, 1 or 2. Every height starts at 0, and List prints these heights.
        GameObject water = Make("water", 0, -7);
        Vector3[] grid = new Vector3[12];
        for (int i = 0; i < grid.Length; i++) grid[i] = new Vector3(i % 4 * 2, 0, i / 4);
        water.AddComponent<MeshFilter>().mesh.vertices = grid;
        water.AddComponent<WaterWave>().border = new Vector2(4, 3);
        Animation flag = Make("flag", -2, 7).AddComponent<Animation>();
        flag.AddClip(new AnimationClip { length = 10 }, "flutter");
        // The flag does not play by itself. AnimatorOffsetPlay is given an offset time of 2 for
        // it.
        flag.playAutomatically = false;
        flag.gameObject.AddComponent<AnimatorOffsetPlay>().offsetTime = 2;
        GameObject birds = Make("birds", 2, 7);
        birds.AddComponent<AudioSource>();
        birds.AddComponent<DelaySoundPlay>().delayTime = 2;
    }

    static void Hero(Transform guy) {
        // The child must be named exactly Hero, because the guy's scripts look it up by that name.
        // Each of the six clips is 1 long.
        Animation animation = Make("Hero", 0, 0, guy).AddComponent<Animation>();
        foreach (string clip in new[] { Animations.run, Animations.fall, Animations.wall, Animations.wallJump, Animations.stuff, Animations.stuffJump })
            animation.AddClip(new AnimationClip { length = 1 }, clip);
        Make("hero", 0, 0, animation.transform).AddComponent<Renderer>();
    }

    // An info window of 400 x 320 at (200, 80) in the 800 x 480 GUI: exit, reply and continue
    // buttons along its bottom, at screen points (280, 335), (400, 335) and (520, 335).
    static void Window(string name, InfoWindow.Type type) {
        GameObject g = Make(name, 0, 0);
        Make("jingle", 0, 0, g.transform).AddComponent<AudioSource>();
        Make("click", 0, 0, g.transform).AddComponent<AudioSource>();
        InfoWindow window = g.AddComponent<InfoWindow>();
        window.type = type;
        window.screenName = name;
        window.skin = new GUISkin();
        // The screen points are the button centres. For exit, x = 200 + 30 + 100 / 2 = 280 and y =
        // 80 + 220 + 70 / 2 = 335.
        window.position = new Rect(200, 80, 400, 320);
        window.positionName = new Rect(20, 20, 360, 40);
        window.positionScrew = new Rect(100, 90, 50, 50);
        window.positionLabelScew = new Rect(160, 100, 200, 40);
        window.positionButtonExit = new Rect(30, 220, 100, 70);
        window.positionReply = new Rect(150, 220, 100, 70);
        window.positionButtonContinue = new Rect(270, 220, 100, 70);
    }

    // The guy touches (enter) or leaves another object. A solid contact puts him against the
    // other's nearest side; the contact normal points from the other object toward him.
    public static void Contact(GameObject guy, GameObject other, bool enter) {
        // Both objects need a collider. For a solid contact, the guy's collider is also read as a
        // SphereCollider further down.
        Collider mine = guy.GetComponent<Collider>(), theirs = other.GetComponent<Collider>();
        // If either collider is a trigger, each side gets a trigger message carrying the other
        // side's collider, and no contact point is made.
        if (mine.isTrigger || theirs.isTrigger) {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            guy.SendMessage(message, theirs, SendMessageOptions.DontRequireReceiver);
            other.SendMessage(message, mine, SendMessageOptions.DontRequireReceiver);
            return;
        }
        if (!enter) {
            // An exit carries no contact points.
            guy.SendMessage("OnCollisionExit", new Collision(theirs, new ContactPoint[0]), SendMessageOptions.DontRequireReceiver);
            other.SendMessage("OnCollisionExit", new Collision(mine, new ContactPoint[0]), SendMessageOptions.DontRequireReceiver);
            return;
        }
        Transform t = other.transform;
        Vector3 point = guy.transform.position;
        if (theirs is BoxCollider box) {
            // The guy's centre is moved into the box's local frame, clamped to half the scaled
            // size on each axis, and turned back to world space. Example: for the jumper at (-4,
            // 0.25), 2 by 0.5, with the guy at (-4, 2), the local point is (0, 1.75, 0). The clamp
            // brings it to y 0.25, so the contact point is (-4, 0.5).
            Vector3 local = Quaternion.Inverse(t.rotation) * (point - t.position), s = t.lossyScale;
            local = new Vector3(Clamp(local.x, box.size.x * s.x), Clamp(local.y, box.size.y * s.y), Clamp(local.z, box.size.z * s.z));
            point = t.position + t.rotation * local;
        } else {
            // For a sphere, the nearest surface point uses lossyScale.x as the scale of the
            // radius.
            point = t.position + (point - t.position).normalized * ((SphereCollider)theirs).radius * t.lossyScale.x;
        }
        Vector3 normal = (guy.transform.position - point).normalized;
        // When the guy's centre lies inside the box, the clamped point equals his position and the
        // normal would be zero, so the other object's up is used instead.
        if (normal == Vector3.zero) normal = t.rotation * Vector3.up;
        // The guy is pushed out to touch the surface at his own radius. In the jumper example he
        // ends up at y 0.9.
        guy.transform.position = point + normal * ((SphereCollider)mine).radius;
        guy.SendMessage("OnCollisionEnter", new Collision(theirs, new[] { new ContactPoint(point, normal) }), SendMessageOptions.DontRequireReceiver);
        // The other object gets the same point with the reversed normal, which points from the guy
        // toward it.
        other.SendMessage("OnCollisionEnter", new Collision(mine, new[] { new ContactPoint(point, -normal) }), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The value is clamped to plus or minus half the scaled size. For example, 1.75 with a size of
    /// 0.5 gives 0.25.
    /// </summary>
    static float Clamp(float value, float size) { return System.Math.Clamp(value, -size / 2, size / 2); }
}
