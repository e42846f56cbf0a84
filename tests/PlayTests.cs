/*
 * Tests that load real levels and step them frame by frame, checking how the guy walks, jumps, is
 * caught and thrown by walls and holders, collects screws, and how windows, the timer, the camera,
 * pause and scenery behave. Each test starts a level, moves the guy or touches named objects,
 * advances simulated time with Host, then checks velocities, parents, rotations, animations, GUI
 * labels and the log of level loads and opened URLs. The helpers below look the guy up again on
 * every use, so they keep working after a test reloads a scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The level's play, through the game's own classes as a level joins them.
public class PlayTests : EngineTest {
    /// <summary>
    /// Rotations and physics steps leave small float errors, so vectors count as equal when they
    /// are within 0.01 of each other. The failure message shows both values.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
    }

    // Where the transform's x axis points: the turn about z that it shows.
    static Vector3 Right(Transform t) { return t.rotation * Vector3.right; }

    /// <summary>
    /// Looked up by tag on every access rather than cached, so after Host.Load it finds the guy of
    /// the newly loaded scene.
    /// </summary>
    static GameObject guy { get { return GameObject.FindWithTag(Tags.guy); } }
    /// <summary>
    /// Null until the starter has added GuyMove, so tests that read it start the level first.
    /// </summary>
    static GuyMove move { get { return guy.GetComponent<GuyMove>(); } }
    /// <summary>
    /// The run, fall, wall and other clips that the tests check play on the child named Hero, not
    /// on the guy's root.
    /// </summary>
    static Animation hero { get { return guy.transform.FindChild("Hero").animation; } }

    // The guy jumps and is put beside the named object, which he then touches.
    static void JumpAt(float x, float y, string name) {
        // The right-half tap makes him jump first, so he reaches the object airborne. Glue and
        // slide walls catch only an airborne guy.
        TapAt(right);
        guy.transform.position = new Vector3(x, y, 0);
        Touch(name);
    }

    /// <summary>
    /// The timer label is recognised by its shape, five characters with a colon in the middle such
    /// as "00:59". This returns null while no such label is drawn.
    /// </summary>
    static string TimeLabel() { return Host.labels.Find(l => l.Length == 5 && l[2] == ':'); }

    static void SendAll(string message) {
        // DontRequireReceiver lets objects without a PauseGame or UnPauseGame handler ignore the
        // message instead of logging an error.
        foreach (GameObject g in Host.Objects) g.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void GuyStarterHoldsTheGuyUntilThreeSecondsAfterTheFadeInThenAddsHisScriptsAndHeWalks() {
        Host.Load("1_level_1");
        float end = 0;
        // Records the moment the fade-in stops. The loop steps frames until it is set, so the
        // three-second hold is measured from the end of the fade and not from the load.
        Find<Fade>("fade in").eventStop += f => end = Time.time;
        while (end == 0) Host.Frame();
        // 2.9 s after the fade he is still held: no GuyMove yet and no velocity. Another 0.2 s
        // passes the 3 s mark.
        Host.Run(2.9f);
        Assert.Null(guy.GetComponent<GuyMove>());
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);
        Host.Run(0.2f);
        foreach (Type t in new[] { typeof(GuyAnim), typeof(GuyJumper), typeof(GuyBubleRotate), typeof(GuyMove), typeof(GuyRotUp) })
            Assert.NotNull(guy.GetComponent(t));
        // The starter removes itself once it has added the five scripts.
        Assert.Null(guy.GetComponent<GuyStarter>());
        Assert.Equal(new Vector3(GuyMove.moveSpeed, 0, 0), guy.rigidbody.velocity);
        Assert.True(hero.IsPlaying(Animations.run));
        NoErrors();
    }

    [Fact]
    public void GuyWalksTurnsOnTheLeftHalfJumpsOnTheRightFallsOffTheFloorLandsAndTurnsAtAWall() {
        StartLevel();
        // A tap on the left half of the screen reverses his walk, and a tap on the right half
        // makes him jump.
        TapAt(left);
        Assert.Equal(new Vector3(-GuyMove.moveSpeed, 0, 0), guy.rigidbody.velocity);
        TapAt(right);
        Assert.False(move.enabled);
        // While he is airborne GuyMove is disabled, and the jump sets only the vertical speed.
        Assert.Equal(GuyJumper.jumpSpeed, guy.rigidbody.velocity.y);
        Touch("floor");
        Assert.True(move.enabled);

        // Leaving the floor gives a short grace period. He still walks at 0.06 s and is falling by
        // 0.1 s, so the limit lies between them.
        Touch("floor", false);
        Host.Run(0.06f);
        Assert.True(move.enabled);
        Host.Run(0.04f);
        Assert.False(move.enabled);
        Assert.True(hero.IsPlaying(Animations.fall));
        Touch("floor");
        Host.Frame();
        Assert.True(move.enabled);
        // Landing keeps the direction he had before the fall, which is left here.
        Assert.Equal(-GuyMove.moveSpeed, guy.rigidbody.velocity.x);

        // At x 20.5 he stands against a wall and turns right on landing.
        guy.transform.position = new Vector3(20.5f, -0.5f, 0);
        Touch("floor");
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);
        // A left tap straight after that turn is ignored. About 0.1 s later a left tap turns him
        // again.
        TapAt(left);
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);
        Host.Run(0.1f);
        TapAt(left);
        Assert.Equal(GuyMove.GuyWalkDirection.left, move.walkDirection);
        NoErrors();
    }

    [Fact]
    public void BlockedWalkTurnsAfterATenthOfASecond() {
        StartLevel();
        for (int i = 0; i < 10; i++) {
            // Frame 4 keeps his velocity, so the stall count starts again. Neither the four
            // blocked frames before it nor the five after it are enough to turn him.
            if (i != 4) guy.rigidbody.velocity = Vector3.zero;
            Host.Frame();
        }
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);
        // The sixth blocked frame in a row crosses the limit and turns him left.
        guy.rigidbody.velocity = Vector3.zero;
        Host.Frame();
        Assert.Equal(GuyMove.GuyWalkDirection.left, move.walkDirection);
    }

    [Fact]
    public void GlueWallHoldsAnAirborneGuyAndATapThrowsHimOffWithAWallJump() {
        StartLevel();
        GlueWall glue = Find<GlueWall>("glue");
        // A fresh clip is assigned so the test can check that this exact clip is put on the wall's
        // audio source when he is caught.
        glue.audioIn = new AudioClip();
        JumpAt(-6.5f, 2, "glue");
        Assert.Same(glue.transform, guy.transform.parent);
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);
        Assert.True(hero.IsPlaying(Animations.wall));
        Assert.Same(glue.audioIn, glue.audio.clip);
        // He stays pinned for a full second. The wall holds him without sliding.
        Host.Run(1);
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);

        TapAt(right);
        Assert.Null(guy.transform.parent);
        // The wall jump gives 1.2 times the walk speed sideways plus the normal jump speed upward.
        Near(new Vector3(GuyMove.moveSpeed * 1.2f, GuyJumper.jumpSpeed, 0), guy.rigidbody.velocity);
        Assert.True(hero.IsPlaying(Animations.wallJump));
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);
        NoErrors();
    }

    [Fact]
    public void GlueWallRefusesItsForbiddenSideAndASlantingContact() {
        StartLevel();
        TapAt(left);
        // Here he meets the glue at a slant, so it does not hold him, and he walks right
        // afterwards.
        JumpAt(-6.8f, 4.5f, "glue");
        Assert.Null(guy.transform.parent);
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);
        // With the direction set to left, contact from the x -6.5 side is refused, while the same
        // touch from x -9.5 is held.
        Find<GlueWall>("glue").direction = GlueWall.Direction.left;
        guy.transform.position = new Vector3(-6.5f, 2, 0);
        Touch("glue");
        Assert.Null(guy.transform.parent);
        guy.transform.position = new Vector3(-9.5f, 2, 0);
        Touch("glue");
        Assert.Same(Find("glue").transform, guy.transform.parent);
    }

    [Fact]
    public void SlideWallHoldsHimSlidingATapWallJumpsAndLeavingPushesHimSideways() {
        StartLevel();
        JumpAt(9.5f, 2, "slide");
        Assert.Same(Find("slide").transform, guy.transform.parent);
        Host.Run(0.5f);
        // Unlike glue, the slide wall lets him sink at slideSpeed while it holds him.
        Assert.Equal(Vector3.down * SlideWall.slideSpeed, guy.rigidbody.velocity);
        TapAt(right);
        Assert.Null(guy.transform.parent);
        Near(new Vector3(GuyMove.moveSpeed * 1.2f, GuyJumper.jumpSpeed, 0), guy.rigidbody.velocity);

        JumpAt(7, 2, "slide");
        Assert.Same(Find("slide").transform, guy.transform.parent);
        // When contact ends without a tap, he is let go and pushed left at walk speed. The push
        // still holds 0.1 s later.
        Touch("slide", false);
        Assert.Null(guy.transform.parent);
        Assert.Equal(Vector3.left * GuyMove.moveSpeed, guy.rigidbody.velocity);
        Host.Run(0.1f);
        Assert.Equal(Vector3.left * GuyMove.moveSpeed, guy.rigidbody.velocity);
        NoErrors();
    }

    [Fact]
    public void SpiralSpinsCatchesHimFacingOutAndATapThrowsHimOutWithTheSpinAndShowsTheStreak() {
        StartLevel();
        Transform spiral = Find("spiral").transform;
        Vector3 before = Right(spiral);
        Host.Frame();
        // The spiral turns at 210 degrees per second about z, so one frame turns it by 210 times
        // deltaTime.
        Near(Quaternion.Euler(0, 0, 210 * Time.deltaTime) * before, Right(spiral));

        JumpAt(-2, 5, "spiral");
        Assert.Same(spiral, guy.transform.parent);
        // When caught, his head points out of the spiral. At this spot that is straight right.
        Near(Vector3.right, guy.transform.rotation * Vector3.up);
        Assert.True(hero.IsPlaying(Animations.stuff));
        Host.Run(0.3f);
        // After 0.3 s his head still points from the spiral's centre to him, so he turns with it.
        Near((guy.transform.position - spiral.position).normalized, guy.transform.rotation * Vector3.up);
        TapAt(right);
        Vector3 radius = (guy.transform.position - spiral.position).normalized;
        // The sideways part is the radius turned 90 degrees counter-clockwise, scaled by the spin
        // rate times rotationDrag. For example, a radius pointing straight up gives a sideways
        // part pointing left.
        Vector3 side = Quaternion.Euler(0, 0, 90) * radius * (210 * Spiral.rotationDrag);
        // The throw is 1.15 times the jump speed along the radius plus the sideways part, all
        // scaled by 0.75.
        Near((radius * GuyJumper.jumpSpeed * 1.15f + side) * 0.75f, guy.rigidbody.velocity);
        Assert.Null(guy.transform.parent);
        Assert.True(guy.GetComponent<GuyStreak>().enabled);
        Assert.True(guy.transform.FindChild("Trail").renderer.enabled);
        NoErrors();
    }

    [Fact]
    public void SpiralWithoutActiveRotateStandsAndThrowsAlongTheRadiusOnly() {
        StartLevel();
        Spiral spiral = Find<Spiral>("spiral");
        spiral.activeRotate = false;
        Vector3 before = Right(spiral.transform);
        JumpAt(-4, 7, "spiral");
        Host.Run(0.5f);
        // With activeRotate off, the spiral's x axis has not moved after 0.5 s.
        Near(before, Right(spiral.transform));
        TapAt(right);
        // Without a spin there is no sideways part. Here the radius points straight up, so the
        // throw is up at jumpSpeed times 1.15 times 0.75.
        Near(Vector3.up * GuyJumper.jumpSpeed * 1.15f * 0.75f, guy.rigidbody.velocity);
    }

    [Fact]
    public void RotateBoxTurnsAfterEachStopCatchesHimFacingOutTightensHimAndThrowsHimOnlyWhileItStands() {
        StartLevel();
        RotateBox box = Find<RotateBox>("box");
        Near(Vector3.up, Right(box.transform));
        JumpAt(5.4f, 5.8f, "box");
        Assert.Same(box.transform, guy.transform.parent);
        // He is caught on the box's right side, so his head points right.
        Near(Vector3.right, guy.transform.rotation * Vector3.up);
        Host.Run(0.3f);
        // Within 0.3 s the box pulls him from y 5.8 to 5.6, tight against its face.
        Near(new Vector3(5.4f, 5.6f, 0), guy.transform.position);
        Host.Run(1.5f);
        Near(Vector3.up, Right(box.transform));
        // At 90 degrees per second the box is still turning 0.5 s later, so the tap does not throw
        // him.
        box.rotateSpeed = 90;
        Host.Run(0.5f);
        TapAt(right);
        Assert.Same(box.transform, guy.transform.parent);
        Host.Run(1);
        // A second later the box has made a quarter turn and stands, with its x axis now pointing
        // left. He has turned with it to face up, and a tap now throws him.
        Near(Vector3.left, Right(box.transform));
        Near(Vector3.up, guy.transform.rotation * Vector3.up);
        TapAt(right);
        Assert.Null(guy.transform.parent);
        Assert.Equal(Vector3.up * GuyJumper.jumpSpeed, guy.rigidbody.velocity);
        NoErrors();
    }

    [Fact]
    public void RotateBoxFacesHimOutOfTheNearestSideAndThrowsHimSidewaysFromASideAndUpFromTopOrBottom() {
        StartLevel();
        Transform box = Find("box").transform;
        foreach (Vector3 face in new[] { Vector3.up, Vector3.down, Vector3.right }) {
            // The start points work out to (4.2, 6.4) for the top face, (4.2, 3.6) for the bottom
            // face and (5.4, 5.8) for the right face.
            JumpAt(4.2f + face.x * 1.2f, 5 + face.y * 1.4f + face.x * 0.8f, "box");
            Near(face, guy.transform.rotation * Vector3.up);
            TapAt(right);
            Vector3 side = (guy.transform.position - box.position).normalized;
            // From the top or bottom face he is thrown straight up at jumpSpeed. From a side face
            // he is thrown along x at 2.5 times the walk speed, with a small 0.05 upward part.
            Near(face.x == 0 ? Vector3.up * GuyJumper.jumpSpeed : new Vector3(side.x * GuyMove.moveSpeed * 2.5f, 0.05f, 0), guy.rigidbody.velocity);
        }
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);
    }

    [Fact]
    public void JellySlowsHimAndBlocksJumpingWhileInsideWithItsSounds() {
        StartLevel();
        WaveSloow jelly = Find<WaveSloow>("jelly");
        jelly.audioIn = new AudioClip();
        jelly.audioOut = new AudioClip();
        Touch("jelly");
        Assert.True(jelly.audio.isPlaying);
        Assert.Same(jelly.audioIn, jelly.audio.clip);
        // Inside the jelly a right tap does not jump: GuyMove stays enabled.
        TapAt(right);
        Assert.True(move.enabled);
        // The jelly scales his walk speed and every animation speed by 0.4.
        Near(new Vector3(GuyMove.moveSpeed * 0.4f, 0, 0), guy.rigidbody.velocity);
        Assert.All(hero.Cast<AnimationState>(), s => Assert.Equal(0.4f, s.speed));

        Touch("jelly", false);
        Assert.Same(jelly.audioOut, jelly.audio.clip);
        // One frame after leaving the jelly he is back at full speed, and a tap makes him jump
        // again.
        Host.Frame();
        Assert.Equal(new Vector3(GuyMove.moveSpeed, 0, 0), guy.rigidbody.velocity);
        TapAt(right);
        Assert.False(move.enabled);
        NoErrors();
    }

    [Fact]
    public void ScrewFliesAtTheNearGuyAndIsCollectedWithSoundAndParticlesAndTheCountResetsEachLevel() {
        Host.Load("1_level_1");
        // The collected screw clones an object with this tag for its burst, which is why the burst
        // later appears as "burst(Clone)".
        GameObject burst = new GameObject("burst") { tag = "ParticleGuyScrew" };
        burst.AddComponent<ParticleSystem>();
        Host.Run(4.2f);
        Rigidbody screw = Find("screw1").rigidbody;
        Host.Frame();
        // With the guy far away, the screw stays at rest.
        Assert.Equal(Vector3.zero, screw.velocity);
        guy.transform.position = new Vector3(0.5f, 0.4f, 0);
        Host.Run(0.1f);
        // Once he is near, the screw flies straight at him at 10.5.
        Near((guy.transform.position - screw.transform.position).normalized * 10.5f, screw.velocity);

        Touch("screw1");
        Assert.Equal(1, Screw.screwCount);
        // This level holds three screws, and the count shows one collected.
        Assert.Equal(3, Screw.screwAllScene);
        Assert.NotNull(Find("sound collect"));
        Assert.True(Find<ParticleSystem>("burst(Clone)").isPlaying);
        Host.Frame();
        Assert.Null(Find("screw1"));
        // The screw is gone after one frame, and the burst clone is gone within two seconds.
        Host.Run(2);
        Assert.Null(Find("burst(Clone)"));

        Host.Load("1_level_2");
        Host.Frame();
        // Loading the next level sets the collected count back to zero.
        Assert.Equal(0, Screw.screwCount);
        NoErrors();
    }

    [Fact]
    public void WindowShowsItsTranslatedTitleAndScrewsAndItsButtonRunsOnceAndLetsTheControlerWaitALittle() {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // The UI culture is fixed so the title is checked in English. The finally block restores
        // it for later tests.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        try {
            StartLevel();
            int hits = 0;
            Find<ControlerPac>("controler").ScreenHit += () => hits++;
            Touch("exit");
            Host.Frame();
            Assert.Contains("Level complete", Host.labels);
            // The window shows collected screws over the level's total.
            Assert.Contains("0 / 3", Host.labels);
            // Closes the rating panel, which otherwise keeps the window's buttons from working.
            Camera_newGUI.instance.OnHide();
            Click(400, 335);
            TapAt(right);
            // Right after the button press the controller ignores taps. After 0.1 s a tap reaches
            // it again.
            Assert.Equal(0, hits);
            Host.Run(0.1f);
            TapAt(right);
            Assert.Equal(1, hits);
            Click(280, 335);
            Host.Run(1);
            // After both clicks the log holds exactly two loads of 1_level_1 and none of
            // level_select.
            Assert.Equal(2, log.FindAll(l => l == "LoadLevel 1_level_1").Count);
            Assert.DoesNotContain("LoadLevel level_select", log);
        } finally {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void OneWindowShowsAtATimeAndItPausesTheTimeAttackAndLocksTheControler() {
        StartLevel();
        int hits = 0;
        Find<ControlerPac>("controler").ScreenHit += () => hits++;
        Touch("wave");
        Touch("exit");
        // The exit window and the pause window both lose to the failed window, which opened first
        // from touching the wave.
        Find<InfoWindow>("pause").Show(null, null, null);
        Assert.True(Find<InfoWindow>("failed").enabled);
        Assert.False(Find<InfoWindow>("continue").enabled);
        Assert.False(Find<InfoWindow>("pause").enabled);
        Host.Frame();
        string time = TimeLabel();
        TapAt(right);
        Host.Run(1);
        // While a window is open the timer label does not change, and taps do not reach the
        // controller.
        Assert.Equal(time, TimeLabel());
        Assert.Equal(0, hits);
    }

    [Fact]
    public void RatingPanelHoldsTheContinueWindowUntilClosedAndShowsUntilStarsAreGiven() {
        StartLevel();
        Touch("exit");
        Assert.True(Camera_newGUI.instance.isShow);
        // While the rating panel is open, clicks on the window's buttons do nothing. The continue
        // window stays, and the log holds only one level load.
        foreach (float x in new[] { 280f, 400f, 520f }) Click(x, 335);
        Host.Run(1);
        Assert.True(Find<InfoWindow>("continue").enabled);
        Assert.Single(log, l => l.StartsWith("LoadLevel"));

        Camera_newGUI.instance.OnHide();
        Assert.False(Camera_newGUI.instance.isShow);
        // Hiding the panel does not record that stars were given.
        Assert.Equal(0, PlayerPrefs.GetInt("gfive"));
        Click(520, 335);
        Host.Run(1);
        Assert.Contains("LoadLevel 1_level_2", log);

        Touch("exit");
        Assert.True(Camera_newGUI.instance.isShow);
        // Giving stars hides the panel, stores gfive as 1 and opens a store link once. After that
        // the panel does not show again on later exits.
        Camera_newGUI.instance.OnGiveStars();
        Assert.False(Camera_newGUI.instance.isShow);
        Assert.Equal(1, PlayerPrefs.GetInt("gfive"));
        Assert.Single(log, l => l.StartsWith("OpenURL market://"));
        Click(520, 335);
        Host.Run(1);
        Assert.Contains("LoadLevel 1_level_3", log);

        Touch("exit");
        Assert.False(Camera_newGUI.instance.isShow);
        Click(520, 335);
        Host.Run(1);
        Assert.Contains("LoadLevel 1_level_4", log);
        NoErrors();
    }

    [Fact]
    public void TimeAttackCountsAfterItsWaitPausesAndDrawsMinutesAndSeconds() {
        Host.Load("1_level_1");
        Host.Run(1);
        // During the wait the label still reads 00:00.
        Assert.Equal("00:00", TimeLabel());
        Host.Run(59.8f);
        Assert.Equal("00:59", TimeLabel());
        Find("time attack").SendMessage("PauseGame");
        Host.Run(5);
        Assert.Equal("00:59", TimeLabel());
        Find("time attack").SendMessage("UnPauseGame");
        Host.Run(2);
        // The five paused seconds are not counted: 00:59 plus two running seconds gives 01:01.
        Assert.Equal("01:01", TimeLabel());
    }

    [Fact]
    public void CameraFollowsTheGuysHeightOrHisHoldersButNotAWalls() {
        StartLevel();
        Transform camera = Find("camera").transform;
        guy.transform.position = new Vector3(3, 10, 0);
        Host.Run(3);
        // The camera keeps x 0 and z -10 and settles two units above the guy, so a guy at y 10
        // gives 12.
        Near(new Vector3(0, 12, -10), camera.position);
        JumpAt(-4, 7, "spiral");
        Host.Run(3);
        // Held by the spiral, the camera follows the holder and settles at y 7 rather than the
        // guy's height plus two.
        Near(new Vector3(0, 7, -10), camera.position);
        TapAt(right);
        JumpAt(-6.5f, 3, "glue");
        Host.Run(3);
        // On the glue wall the camera follows the guy himself: y 3 plus two gives 5.
        Near(new Vector3(0, 5, -10), camera.position);
    }

    [Fact]
    public void BubbleFliesTheGuyStraightSpinningUntilAHitThatCountsThenFreesAndRightsHim() {
        StartLevel();
        GameObject zone = new GameObject("bubble");
        zone.AddComponent<SphereCollider>().isTrigger = true;
        BubleBullet bullet = guy.AddComponent<BubleBullet>();
        // Go normalises the direction, so (-2, 0, 0) flies at speedMove to the left. The zone is
        // the bubble he came from.
        bullet.Go(new Vector3(-2, 0, 0), zone);
        Host.Frame();
        Assert.Equal(Vector3.left * BubleBullet.speedMove, guy.rigidbody.velocity);
        Assert.Equal(GuyMove.GuyWalkDirection.left, move.walkDirection);
        Assert.False(guy.rigidbody.useGravity);
        Transform mesh = guy.transform.FindChild("Hero");
        Vector3 spin = Right(mesh);
        Host.Frame();
        // The Hero mesh spins at 360 degrees per second during the flight.
        Near(Quaternion.Euler(0, 0, 360 * Time.deltaTime) * spin, Right(mesh));

        // Touching the zone he left or a screw does not end the flight. A left tap still turns his
        // walk direction, here to right, while he keeps flying left.
        Touch("bubble");
        Touch("screw1");
        TapAt(left);
        Assert.True(bullet);
        Assert.Equal(Vector3.left * BubleBullet.speedMove, guy.rigidbody.velocity);
        Assert.Equal(GuyMove.GuyWalkDirection.right, move.walkDirection);

        guy.transform.position = new Vector3(-6.5f, 2, 0);
        Touch("glue");
        Host.Frame();
        // The glue wall ends the flight within a frame: the bullet is destroyed, the wall holds
        // him, and he faces left toward it.
        Assert.False(bullet);
        Assert.Same(Find("glue").transform, guy.transform.parent);
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);
        Assert.Equal(GuyMove.GuyWalkDirection.left, move.walkDirection);
        Near(Vector3.left, Right(mesh));

        TapAt(right);
        // A flight with no zone ends on touching the floor, and the component is removed and the
        // mesh righted.
        guy.AddComponent<BubleBullet>().Go(Vector3.down, null);
        Host.Run(0.1f);
        Touch("floor");
        Host.Frame();
        Assert.Null(guy.GetComponent<BubleBullet>());
        Near(Vector3.right, Right(mesh));
        NoErrors();
    }

    [Fact]
    public void GuySoundsObeyTheSoundSetting() {
        foreach (int sound in new[] { 0, 1 }) {
            // Each pass sets the setting before loading, so the level reads it at start.
            PlayerPrefs.SetInt(ButtonSound.prefSoundEnable, sound);
            StartLevel();
            TapAt(right);
            Assert.Equal(sound == 1, guy.audio.isPlaying);
            Touch("screw1");
            // With sound off, the collect sound object is never created.
            Assert.Equal(sound == 1, Find("sound collect") != null);
        }
    }

    [Fact]
    public void StreakFadesHalfASecondAfterItShowsFreeGuyStaysUprightAndTheShotDeathDoubleFliesAndSpins() {
        StartLevel();
        JumpAt(-2, 5, "spiral");
        Host.Run(0.3f);
        // The spiral has turned him, and the throw sets his x axis back to right.
        Assert.NotEqual(Vector3.right, Right(guy.transform));
        TapAt(right);
        Near(Vector3.right, Right(guy.transform));

        TrailRenderer trail = (TrailRenderer)guy.transform.FindChild("Trail").renderer;
        Host.Run(1);
        guy.SendMessage("ShowStreak");
        Host.Run(0.5f);
        // The streak stays at full length for 0.5 s, then shrinks: 0.24 s later its time is
        // between 0.2 and 0.3.
        Assert.Equal(1f, trail.time);
        Host.Run(0.24f);
        Assert.InRange(trail.time, 0.2f, 0.3f);
        Assert.True(trail.enabled);
        Host.Run(0.3f);
        // Once faded, the trail renderer and GuyStreak are both switched off.
        Assert.False(trail.enabled);
        Assert.False(guy.GetComponent<GuyStreak>().enabled);

        guy.SendMessage("ShowStreak");
        guy.transform.position = new Vector3(0, 0.4f, 0);
        Touch("enemy");
        // Touching the enemy hides the streak at once, even though it was just shown again.
        Assert.False(trail.enabled);
        Host.Frame();
        Rigidbody shot = Find("shot die").rigidbody;
        Assert.Equal(guy.transform.position, shot.transform.position);
        // The death double flies up and back at 0.5 and 0.7 times the jump speed, toward the
        // camera at -5 along z, and spins at 450 degrees per second.
        Near(new Vector3(-GuyJumper.jumpSpeed * 0.5f, GuyJumper.jumpSpeed * 0.7f, -5), shot.velocity);
        Transform mesh = shot.transform.FindChild("Hero");
        Vector3 spin = Right(mesh);
        Host.Frame();
        Near(Quaternion.Euler(0, 0, 450 * Time.deltaTime) * spin, Right(mesh));
    }

    [Fact]
    public void SceneryWavesTheWaterInsideItsBorderAndPlaysAnimationAndSoundAfterTheirDelays() {
        Host.Load("1_level_1");
        Mesh mesh = Find<MeshFilter>("water").mesh;
        float[] start = mesh.vertices.Select(v => v.y).ToArray();
        Host.Run(0.1f);
        float[] first = mesh.vertices.Select(v => v.y).ToArray();
        Host.Frame();
        for (int i = 0; i < 12; i++) {
            float y = mesh.vertices[i].y;
            // Only vertices 5 and 6 of the water mesh move, within 0 to scale, and they change
            // every frame. The others keep their starting height.
            if (i == 5 || i == 6) {
                Assert.InRange(y, 0, Find<WaterWave>("water").scale);
                Assert.NotEqual(first[i], y);
            } else Assert.Equal(start[i], y);
        }

        Host.Run(1.7f);
        // The flag animation and the bird sound start between 1.8 s and 2.1 s after the load.
        Assert.False(Find("flag").animation.isPlaying);
        Assert.False(Find("birds").audio.isPlaying);
        Host.Run(0.3f);
        Assert.True(Find("flag").animation.isPlaying);
        Assert.True(Find("birds").audio.isPlaying);

        PlayerPrefs.SetInt(ButtonSound.prefSoundEnable, 0);
        Host.Load("1_level_1");
        Host.Run(2.5f);
        Assert.False(Find("birds").audio.isPlaying);
        // With sound off, the delayed sound never plays and its component turns itself off.
        Assert.False(Find<DelaySoundPlay>("birds").enabled);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTheGuyTheBubbleAndTheWorldAndUnpauseResumesThem() {
        StartLevel();
        JumpAt(9.5f, 2, "slide");
        Host.Frame();
        Transform spiral = Find("spiral").transform, box = Find("box").transform, wave = Find("wave").transform;
        SendAll("PauseGame");
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);
        // A screw placed next to the paused guy neither flies at him nor can be collected.
        Find("screw3").transform.position = guy.transform.position + Vector3.up;
        Vector3 spin = Right(spiral);
        float waveY = wave.position.y;
        string time = TimeLabel();
        Host.Run(3);
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);
        Assert.Equal(Vector3.zero, Find("screw3").rigidbody.velocity);
        Touch("screw3");
        Assert.Equal(0, Screw.screwCount);
        Near(spin, Right(spiral));
        Near(Vector3.up, Right(box));
        Assert.Equal(waveY, wave.position.y);
        Assert.Equal(time, TimeLabel());

        SendAll("UnPauseGame");
        // Unpausing gives the slide velocity back at once. After he is zeroed by hand, the slide
        // sets it again within 2.1 s.
        Assert.Equal(Vector3.down * SlideWall.slideSpeed, guy.rigidbody.velocity);
        guy.rigidbody.velocity = Vector3.zero;
        Host.Run(2.1f);
        Assert.Equal(Vector3.down * SlideWall.slideSpeed, guy.rigidbody.velocity);
        Assert.NotEqual(Vector3.zero, Find("screw3").rigidbody.velocity);
        Assert.NotEqual(spin, Right(spiral));
        // The box has stayed still while paused and has made its quarter turn, to left, after
        // unpausing.
        Near(Vector3.left, Right(box));
        Assert.True(wave.position.y > waveY);
        Assert.NotEqual(time, TimeLabel());

        TapAt(right);
        Touch("floor");
        guy.AddComponent<BubleBullet>().Go(Vector3.up, null);
        Host.Frame();
        SendAll("PauseGame");
        Host.Frame();
        Assert.Equal(Vector3.zero, guy.rigidbody.velocity);
        SendAll("UnPauseGame");
        // A flying bubble is paused too, and unpausing gives back its full speed.
        Assert.Equal(Vector3.up * BubleBullet.speedMove, guy.rigidbody.velocity);
        NoErrors();
    }
}
