/*
 * Each test plays a scene through Host, then checks component flags, velocities, PlayerPrefs,
 * drawn labels and the log. xUnit builds the class once per test, so EngineTest's constructor
 * gives every test a freshly reset Host and its own log. Touch hands one contact between the guy
 * and a named object to the scene, and Click presses an info window's buttons at fixed screen
 * pixels. Later asserts rely on the frames and contacts run before them.
 */
using Quantized.Game;
using Quantized.Game.Languages;
using UnityEngine;
using Xunit;

// Jumps, the jumper, the wave, enemies, the exit, the singletons and track zones, as a level
// joins them.
public class GameTests : EngineTest {
    [Fact]
    public void JumpGivesJumpSpeedUpwardKeepsTheWalkAndPlaysTheJumpSound() {
        GameObject guy = StartLevel();
        TapAt(right);
        Vector3 velocity = guy.rigidbody.velocity;
        Assert.Equal(GuyJumper.jumpSpeed, velocity.y);
        Assert.Equal(GuyMove.moveSpeed, velocity.x);
        Assert.False(guy.GetComponent<GuyMove>().enabled);
        Assert.True(guy.audio.isPlaying);
        Assert.Same(guy.GetComponent<GuySound>().audioJump, guy.audio.clip);
    }

    [Fact]
    public void JumperLaunchesAGuyThrownAboveItAlongItsUpButTurnsOneFromTheSide() {
        GameObject guy = StartLevel();
        guy.GetComponent<GuyMove>().WalkDirection(-1);
        Touch("jumper");
        Assert.True(guy.GetComponent<GuyMove>().enabled);
        Assert.Equal(GuyMove.GuyWalkDirection.right, guy.GetComponent<GuyMove>().walkDirection);

        // The spiral carries him round until he is above the jumper; a tap throws him off.
        TapAt(right);
        Touch("spiral");
        // Runs single frames, at most 200, until the guy's x is within 0.5 of -4; if he never gets
        // there the loop just ends and the asserts below fail instead of the test hanging.
        for (int i = 0; i < 200 && System.Math.Abs(guy.transform.position.x + 4) > 0.5f; i++) Host.Frame();
        TapAt(right);
        Assert.Null(guy.transform.parent);
        Touch("jumper");
        // The whole vector is compared, so the walk's x speed must be gone as well, not only the
        // upward speed set.
        Assert.Equal(Vector3.up * Find<Jumper>("jumper").jumpSpeed, guy.rigidbody.velocity);
        Assert.False(guy.GetComponent<GuyMove>().enabled);
        Assert.True(guy.GetComponent<GuyJumper>().freeFall);
        NoErrors();
    }

    [Fact]
    public void WaveKillsTheGuyOnceStopsWaveAndScrewsAndTheFailedWindowRetries() {
        GameObject guy = StartLevel();
        Touch("wave");
        Assert.True(guy.GetComponent<GuyHit>().IsDie);
        Assert.False(Find<WaweMove>("wave").enabled);
        Assert.False(Find<Screw>("screw1").enabled);
        Assert.False(guy.GetComponent<GuyMove>().enabled);
        Assert.True(Find<InfoWindow>("failed").enabled);
        Assert.True(Find("sound collect").audio.isPlaying);
        Touch("wave");
        // The second touch must not add a second untagged "sound collect" object, which checks
        // that the wave kills only once.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "sound collect");

        // (520, 335) is where the failed window's retry press lands; the count of two includes
        // StartLevel's own load.
        Click(520, 335);
        Host.Run(1);
        Assert.Equal(2, log.FindAll(l => l == "LoadLevel 1_level_1").Count);
        NoErrors();
    }

    [Fact]
    public void ActiveEnemyKillsByShotAndInactiveOneDoesNothing() {
        GameObject guy = StartLevel();
        Find<Enemy>("enemy").isActive = false;
        Touch("enemy");
        Assert.False(guy.GetComponent<GuyHit>().IsDie);

        Find<Enemy>("enemy").isActive = true;
        Touch("enemy");
        GuyHit hit = guy.GetComponent<GuyHit>();
        Assert.True(hit.IsDie);
        Assert.Equal(1f, hit.hitDirection);
        Assert.False(hit.meshRenderer.enabled);
        Assert.False(guy.GetComponent<GuyStreak>().enabled);
        Assert.True(Find<InfoWindow>("failed").enabled);
        Host.Frame();
        Assert.True(Find<GuyShotDie>("shot die").enabled);
        Assert.True(Find("shot die").rigidbody.velocity.x < 0);

        Click(280, 335);
        Host.Run(1);
        Assert.Contains("LoadLevel level_select", log);
        NoErrors();
    }

    [Fact]
    public void ExitSavesScrewsAndTimeOnceAndTheContinueWindowLoadsTheNextLevel() {
        StartLevel();
        Touch("screw1");
        Host.Run(1);
        Touch("exit");
        Touch("exit");
        // Saved values read total, then collected: three screws, one touched; the second exit
        // touch must leave them as they are.
        Assert.Equal("3-1", PlayerPrefs.GetString("1_level_1"));
        Assert.Equal(2, PlayerPrefs.GetInt(ZoneGroup.buttonUnlocked + "1_level"));
        // The range sits below the 5.2 s played since the load (StartLevel's 4.2 s and 1 s more).
        Assert.InRange(PlayerPrefs.GetFloat(TimeAtack.BEST_TIME_PREFF_KEY), 2f, 5f);
        Assert.True(Find<InfoWindow>("continue").enabled);
        Host.Frame();
        Assert.Contains("1 / 3", Host.labels);

        Camera_newGUI.instance.OnHide();
        Click(520, 335);
        Host.Run(1);
        Assert.Contains("LoadLevel 1_level_2", log);
        NoErrors();
    }

    /// <summary>
    /// A bare subclass, so only the SingleTemp base logic is under test.
    /// </summary>
    class Temp : SingleTemp<Temp> { }

    [Fact]
    public void SingletonsKeepTheFirstInstanceAndLanguageManagerFindsItsEntries() {
        Host.Load(Scenes.logo);
        LanguageManager first = SingleDontDestroy<LanguageManager>.instance;
        Host.Load(Scenes.menu);
        Host.Frame();
        Assert.Same(first, SingleDontDestroy<LanguageManager>.instance);
        Assert.Single(GameObject.FindObjectsOfType(typeof(LanguageManager)));

        Assert.Equal("Level complete", first.FindText("continue", SystemLanguage.English));
        Assert.Null(first.FindText("continue", SystemLanguage.Russian));
        Assert.Null(first.FindText("nothing", SystemLanguage.English));

        GameObject a = new GameObject("a"), b = new GameObject("b");
        Temp kept = a.AddComponent<Temp>();
        b.AddComponent<Temp>();
        Host.Frame();
        Assert.Same(kept, SingleTemp<Temp>.instance);
        // A destroyed object converts to false, so the duplicate's whole GameObject is gone, not
        // only its component.
        Assert.False(b);
        Host.Load(Scenes.logo);
        // Compared with == rather than Assert.Null, since a destroyed Unity object equals null
        // while the reference still points at it.
        Assert.True(SingleTemp<Temp>.instance == null);
    }

    [Fact]
    public void TrackZoneStopsTheGuyAndOtherTrackDoesNot() {
        GameObject guy = StartLevel();
        Track track = Find<Track>("track");
        track.isTrackZone = false;
        Touch("track");
        Assert.True(guy.GetComponent<GuyMove>().enabled);

        track.isTrackZone = true;
        Touch("track");
        Assert.False(guy.GetComponent<GuyMove>().enabled);
    }
}
