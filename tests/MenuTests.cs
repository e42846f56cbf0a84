/*
 * Each test loads one of the menu scenes through Host and drives it with taps on objects, clicks
 * at screen pixels, key presses and timed runs. It then checks the log's LoadLevel, OpenURL and
 * Quit lines, PlayerPrefs, textures, audio flags and the labels drawn by the GUI. xUnit builds the
 * class once per test, so each test gets its own temporary folder for the popup's catalogue and
 * image. Dispose deletes that folder and puts back the UI culture that the exit test changes.
 * MenuWithPopup, LevelSelect and FinishLevels build the shared starting states, and waits of about
 * 0.6 s after a tap cover the fade-out that comes before each scene load.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The game's menus (logo, main menu, popup, level select) in the example's scenes.
public class MenuTests : EngineTest, IDisposable {
    /// <summary>
    /// A fresh temporary folder per test; the trailing slash lets file names be joined on directly,
    /// and httpPath takes it in the same form.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName + "/";
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;

    public void Dispose() {
        Directory.Delete(folder, true);
        CultureInfo.CurrentUICulture = culture;
    }

    /// <summary>
    /// Counts exact log lines, so a test can see a scene loaded once, twice or not yet.
    /// </summary>
    int Loads(string scene) { return log.FindAll(l => l == "LoadLevel " + scene).Count; }

    static AudioSource Music { get { return GameObject.FindWithTag(Tags.gameMusic).audio; } }
    /// <summary>
    /// Goes through object because FindObjectsOfType returns an Object array; it takes the first
    /// one found and fails when none is found.
    /// </summary>
    static T One<T>() { return (T)(object)UnityEngine.Object.FindObjectsOfType(typeof(T))[0]; }
    static Button[] Buttons() { return (Button[])UnityEngine.Object.FindObjectsOfType(typeof(Button)); }

    // Draws a button over the whole screen after the scene's GUI: it counts the clicks left to it.
    class ClickProbe : MonoBehaviour {
        public int clicks;
        /// <summary>
        /// The 800 by 480 rectangle is the whole screen the other clicks assume, so any click that
        /// no scene control takes lands here.
        /// </summary>
        void OnGUI() { if (GUI.Button(new Rect(0, 0, 800, 480), null)) clicks++; }
    }

    [Fact]
    public void LogoFadesOutAfterMenuTimeAndLoadsTheMenu() {
        Host.Load(Scenes.logo);
        // 2.4 s brings no load and 0.3 s more brings one, so the menu load falls between 2.4 and
        // 2.7 s after the logo loads.
        Host.Run(2.4f);
        Assert.Equal(0, Loads(Scenes.menu));
        Host.Run(0.3f);
        Assert.Equal(1, Loads(Scenes.menu));
        NoErrors();
    }

    [Fact]
    public void FadeInRunsOutAfterItsOffsetFadeOutStopsOnceAndTheMusicVolumeFollows() {
        Host.Load(Scenes.menu);
        int inStops = 0, outStops = 0;
        Find<Fade>("fade in").eventStop = f => inStops++;
        // Volume is 0 at 0.5 s, about half at 0.76 s and full by 1.16 s: the fade in waits out an
        // offset of about half a second, then rises over roughly half a second.
        Host.Run(0.5f);
        Assert.True(Music.isPlaying);
        Assert.Equal(0f, Music.volume);
        Host.Run(0.26f);
        Assert.InRange(Music.volume, 0.4f, 0.6f);
        Host.Run(0.4f);
        Assert.Equal(1, inStops);
        Assert.Null(Find("fade in"));
        Assert.InRange(Music.volume, 0.99f, 1.01f);

        Fade fadeOut = Find<Fade>("fade out");
        fadeOut.eventStop = f => outStops++;
        fadeOut.enabled = true;
        Host.Run(0.26f);
        Assert.InRange(Music.volume, 0.4f, 0.6f);
        Assert.Equal(0, outStops);
        Host.Run(1);
        Assert.Equal(1, outStops);
        Assert.Equal(0f, Music.volume);
        Assert.NotNull(Find("fade out"));
    }

    [Fact]
    public void MainMenuDrawsItsFourButtonsInTheScreenMatrix() {
        Host.Load(Scenes.menu);
        ClickProbe probe = new GameObject("probe").AddComponent<ClickProbe>();
        MainMenu menu = Find<MainMenu>("main menu");
        // Clicks the centre of each of the four button rectangles; the probe seeing none of them
        // shows each press was taken by the menu, and the corner click shows the probe itself
        // works.
        foreach (Rect r in new[] { menu.buttonPlay, menu.buttonMusic, menu.buttonSound, menu.buttonMoreGames })
            Click(r.x + r.width / 2, r.y + r.height / 2);
        Assert.Equal(0, probe.clicks);
        Click(10, 10);
        Assert.Equal(1, probe.clicks);
    }

    [Fact]
    public void PlayFadesOutAndLoadsItsScene() {
        Host.Load(Scenes.menu);
        // Right after the tap nothing has loaded; the load waits for the fade out, which 0.6 s
        // covers.
        Tap(Find("play"));
        Assert.Equal(0, Loads(Scenes.levelSelect));
        Host.Run(0.6f);
        Assert.Equal(1, Loads(Scenes.levelSelect));
        NoErrors();
    }

    [Fact]
    public void MusicButtonTogglesTheSettingItsTextureAndTheMusic() {
        Host.Load(Scenes.menu);
        Host.Frame();
        ButtonMusic button = One<ButtonMusic>();
        Texture2D on = button.renderer.material.mainTexture;
        Assert.True(Music.isPlaying);
        Tap(button.gameObject);
        // The default of 1 makes the check fail if the key was never written; the check after the
        // second tap uses 0 for the same reason.
        Assert.Equal(0, PlayerPrefs.GetInt(ButtonMusic.prefMusicEnable, 1));
        Assert.Same(button.mOffTexture, button.renderer.material.mainTexture);
        Assert.False(Music.isPlaying);
        Tap(button.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt(ButtonMusic.prefMusicEnable, 0));
        Assert.Same(on, button.renderer.material.mainTexture);
        Assert.True(Music.isPlaying);
        NoErrors();
    }

    [Fact]
    public void SoundButtonTogglesTheSettingItsTextureAndEveryButtonsAudio() {
        Host.Load(Scenes.menu);
        ButtonSound button = Find<ButtonSound>("sound");
        Texture2D on = button.renderer.material.mainTexture;
        Tap(button.gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt(ButtonSound.prefSoundEnable, 1));
        Assert.Same(button.mOffTexture, button.renderer.material.mainTexture);
        Button[] buttons = Buttons();
        // Seven buttons in the menu scene, all of them with audio turned off, not only the sound
        // button's own.
        Assert.Equal(7, buttons.Length);
        Assert.All(buttons, b => Assert.False(b.audio.enabled));
        Tap(button.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt(ButtonSound.prefSoundEnable, 0));
        Assert.Same(on, button.renderer.material.mainTexture);
        Assert.All(buttons, b => Assert.True(b.audio.enabled));
    }

    [Fact]
    public void MusicAndSoundSettingsPersistAndApplyOnLoad() {
        // Both settings are written before the load, so the scene finds them off when it starts.
        PlayerPrefs.SetInt(ButtonMusic.prefMusicEnable, 0);
        PlayerPrefs.SetInt(ButtonSound.prefSoundEnable, 0);
        Host.Load(Scenes.menu);
        Host.Run(1.1f);
        Assert.False(Music.enabled);
        Assert.False(Music.isPlaying);
        Assert.Same(One<ButtonMusic>().mOffTexture, One<ButtonMusic>().renderer.material.mainTexture);
        Assert.Same(One<ButtonSound>().mOffTexture, One<ButtonSound>().renderer.material.mainTexture);
        Assert.All(Buttons(), b => Assert.False(b.audio.enabled));
        NoErrors();
    }

    // The menu with the game's popup reading its catalogue from the test's folder.
    Publicity MenuWithPopup(string gameName) {
        // Two catalogue entries: "Other", whose image file is never written, and the ad game,
        // whose image is written below and which carries one address per shop.
        File.WriteAllText(folder + "x.xml", "<notifi><games><Game name=\"Other\"><image fileName=\"none.png\"/></Game>"
            + "<Game name=\"" + Scenes.adGame + "\"><image fileName=\"ad.png\"/><url><ios>i</ios><googleplay>g</googleplay>"
            + "<microsoftstore>m</microsoftstore><amazon>a</amazon></url></Game></games></notifi>");
        File.WriteAllBytes(folder + "ad.png", new byte[] { 1 });
        Host.Load(Scenes.menu);
        // A one-second "show" clip on the Popup object is the animation the popup tests expect to
        // be playing.
        Find("Popup").animation.AddClip(new AnimationClip { length = 1 }, "show");
        Publicity publicity = Find<Publicity>("popup");
        publicity.httpPath = folder;
        publicity.gameName = gameName;
        Host.Frame();
        return publicity;
    }

    [Fact]
    public void MoreGamesShowsThePopupOfTheNamedGameOnlyOnceItsImageIsIn() {
        // Three cases in turn: a name missing from the catalogue, one whose image file is missing,
        // and the ad game; only the last shows the popup.
        Publicity popup = MenuWithPopup("Nobody");
        Tap(Find("more"));
        Assert.False(popup.renderer.enabled);
        Assert.False(Find("Popup").animation.isPlaying);

        popup.gameName = "Other";
        Tap(Find("more"));
        Assert.False(popup.renderer.enabled);

        popup.gameName = Scenes.adGame;
        Tap(Find("more"));
        Assert.True(popup.renderer.enabled);
        Assert.True(popup.collider.enabled);
        Assert.NotNull(popup.renderer.material.mainTexture);
        Assert.True(Find("Popup").animation.isPlaying);
        NoErrors();
    }

    [Fact]
    public void PopupExitHidesThePopup() {
        Publicity popup = MenuWithPopup(Scenes.adGame);
        Tap(Find("more"));
        Tap(Find("popup exit"));
        Assert.False(popup.renderer.enabled);
        Assert.False(popup.collider.enabled);
        NoErrors();
    }

    [Fact]
    public void PopupMarketOpensTheShownGamesUrlForTheShop() {
        Publicity popup = MenuWithPopup(Scenes.adGame);
        Tap(Find("more"));
        Tap(Find("popup market"));
        popup.shop = Publicity.ShopVersion.amazon;
        Tap(Find("popup market"));
        // The default shop opens the googleplay address g and amazon opens a, in the order of the
        // taps.
        Assert.Equal(new[] { "OpenURL g", "OpenURL a" }, log.FindAll(l => l.StartsWith("OpenURL")));
    }

    [Fact]
    public void ExitOpensItsWindowWithTheTranslatedNameContinueClosesItAndExitQuits() {
        CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        Host.Load(Scenes.menu);
        Host.Frame();
        Assert.DoesNotContain("Guy Hop", Host.labels);
        Tap(Find("exit"));
        Assert.Contains("Guy Hop", Host.labels);
        // (500, 320) is the window's continue press and (300, 320) its exit; Escape opens the
        // window again without a tap.
        Click(500, 320);
        Assert.DoesNotContain("Guy Hop", Host.labels);
        Host.Key(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.Contains("Guy Hop", Host.labels);
        Click(300, 320);
        Host.Run(0.6f);
        Assert.Contains("Quit", log);
        NoErrors();
    }

    // The level select once its first zone group has moved in.
    static void LevelSelect() {
        Host.Load(Scenes.levelSelect);
        Host.Run(3);
    }

    [Fact]
    public void BackOnTapOrEscapeFadesOutAndLoadsItsScene() {
        LevelSelect();
        Tap(Find("back"));
        Host.Run(0.6f);
        Assert.Equal(1, Loads(Scenes.menu));
        LevelSelect();
        Host.Key(KeyCode.Escape);
        Host.Run(0.7f);
        Assert.Equal(2, Loads(Scenes.menu));
    }

    // Finishes every level with all its screws, the last one with `lastScrews`, saved by the
    // level's WindowScew as its exit calls it (the exit itself also saves the time attack's time).
    void FinishLevels(int lastScrews) {
        // Level names come from the index: 0 gives 1_level_1, 9 gives 2_level_2 and 23, the last,
        // gives 3_level_8, the only one that gets lastScrews screws.
        for (int i = 0; i < 24; i++) {
            Host.Load((i / 8 + 1) + "_level_" + (i % 8 + 1));
            Host.Frame();
            for (int screw = 1; screw <= (i < 23 ? 3 : lastScrews); screw++) Touch("screw" + screw);
            GameObject.FindWithTag(Tags.windowScrew).GetComponent<WindowScew>().SaveScrewStatus();
        }
        log.Clear();
    }

    [Fact]
    public void TimeAttackEntryShowsNoTimeUntilALevelPlayedFromItIsFinished() {
        FinishLevels(3);
        LevelSelect();
        Assert.Null(Find("cover"));
        Assert.Equal("-- --", Find<TextMesh>("best time").text);
        Tap(Find("time attack"));
        Host.Run(0.6f);
        Assert.Equal(1, Loads("1_level_1"));
        Host.Run(5.5f);
        Touch("exit");
        LevelSelect();
        Assert.Equal("00:04", Find<TextMesh>("best time").text);
    }

    [Fact]
    public void TimeAttackEntryStaysCoveredWhileOneLevelIsAScrewShort() {
        // Two screws on the last level leave one level a screw short of full.
        FinishLevels(2);
        LevelSelect();
        Assert.NotNull(Find("cover"));
        Assert.Null(Find("best time"));
        Assert.False(Find<ButtonPlay>("time attack").enabled);
        Tap(Find("time attack"));
        Host.Run(0.6f);
        Assert.Equal(0, Loads("1_level_1"));
    }

    static bool Shown(int zone) { return Find("zone " + zone).transform.position.magnitude < 0.1f; }
    static bool Marked(int zone) { return Find("selected " + zone).renderer.enabled; }

    [Fact]
    public void ZoneButtonMovesTheOldGroupOutAndTheNewInMarksItAndRemembersIt() {
        LevelSelect();
        Assert.True(Shown(1));
        Assert.True(Marked(1));
        Tap(Find("zone button 3"));
        Assert.True(Button.lockAllButtons);
        Assert.True(Marked(3));
        Assert.False(Marked(1));
        Host.Run(3);
        Assert.False(Button.lockAllButtons);
        Assert.True(Find("zone 1").transform.position.x > 19.9f);
        Assert.True(Shown(3));
        // Zone 3 is saved as 2, so the stored value counts zones from zero.
        Assert.Equal(2, PlayerPrefs.GetInt(ZoneMover.lastZoneSelected));
        Assert.True(Marked(3));
        Assert.True(Find<ButtonZone>("zone button 3").lockme);
        Assert.False(Find<ButtonZone>("zone button 1").lockme);
        NoErrors();
    }

    [Fact]
    public void LevelSelectRestoresTheSavedZoneClamped() {
        // Pairs of saved value and zone shown: 1 shows zone 2, 9, past the last zone, shows zone
        // 3, and -4 shows zone 1.
        foreach (var (saved, shown) in new[] { (1, 2), (9, 3), (-4, 1) }) {
            PlayerPrefs.SetInt(ZoneMover.lastZoneSelected, saved);
            LevelSelect();
            Assert.True(Shown(shown));
            Assert.True(Marked(shown));
        }
    }

    static Transform LevelButton(int zone, int level) { return Find("zone " + zone).transform.FindChild("button_" + level); }

    [Fact]
    public void LevelButtonFadesOutAndLoadsItsLevel() {
        LevelSelect();
        Tap(LevelButton(1, 2).gameObject);
        Host.Run(0.6f);
        Assert.Equal(1, Loads("1_level_2"));
    }

    [Fact]
    public void LevelButtonsAreUnlockedAndShowNewOrTheirSavedScrews() {
        // Saved before the level select loads; "4-2" is shown as "2 / 4", collected over total.
        PlayerPrefs.SetString("2_level_3", "4-2");
        LevelSelect();
        Transform saved = LevelButton(2, 3), fresh = LevelButton(2, 4);
        Assert.Equal("2 / 4", saved.FindChild("scewLabel").GetComponent<TextMesh>().text);
        Assert.True(saved.FindChild("scewLabel").renderer.enabled);
        Assert.False(saved.FindChild("txt_New").gameObject.activeSelf);
        Assert.False(saved.FindChild("locked").gameObject.activeSelf);
        Assert.True(fresh.FindChild("txt_New").gameObject.activeSelf);
        Assert.False(fresh.FindChild("scewLabel").renderer.enabled);
        Assert.False(fresh.FindChild("locked").gameObject.activeSelf);
    }
}
