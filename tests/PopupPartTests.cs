/*
 * Tests the popup advert using a catalogue and image that the constructor writes to a new temp
 * folder. It points Publicity's static httpPath and gameName at that folder, loads the popup scene
 * and adds a one-second show clip. Each test taps the show, market or exit objects and checks the
 * banner, the animation and the logged store URLs, and Dispose removes the folder.
 */
extern alias part;
using System.IO;
using UnityEngine;
using Xunit;

// The popup part, through its own classes: the catalogue and image come from a folder
// that the test fills, as they would from the ad server.
public class PopupPartTests : EngineTest, System.IDisposable {
    /// <summary>
    /// The trailing slash is needed because file paths below are built by joining strings.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName + "/";

    public PopupPartTests() {
        // Only the second game matches gameName, so the first entry checks that the game is picked
        // by name. Each store URL is one letter, so the log shows which one opened.
        File.WriteAllText(folder + "x.xml", "<notifi><games><Game name=\"Other\"><image fileName=\"none.png\"/></Game>"
            + "<Game name=\"Test Hop\"><image fileName=\"hop.png\"/><url><ios>i</ios><googleplay>g</googleplay>"
            + "<microsoftstore>m</microsoftstore><amazon>a</amazon></url></Game></games></notifi>");
        File.WriteAllBytes(folder + "hop.png", new byte[] { 1 });
        SetStatic(typeof(part::Publicity), "httpPath", folder);
        SetStatic(typeof(part::Publicity), "gameName", "Test Hop");
        Host.Load(Scenes.popup);
        // The popup's Animation is given a show clip so that showing can start it playing.
        Find("Popup").GetComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "show");
        Host.Frame();
    }

    /// <summary>
    /// Checks that the folder still exists, because one test deletes it itself.
    /// </summary>
    public void Dispose() { if (Directory.Exists(folder)) Directory.Delete(folder, true); }

    part::Publicity Popup { get { return Find<part::Publicity>("popup"); } }

    [Fact]
    public void ShowLoadsTheGameItsImageAndPlaysTheAnimationThenReusesIt() {
        Assert.False(Popup.renderer.enabled);
        Tap(Find("show"));
        Assert.Equal("Test Hop", Popup.GetGame().Name);
        Assert.NotNull(Popup.renderer.material.mainTexture);
        Assert.True(Popup.renderer.enabled);
        Assert.True(Find("Popup").GetComponent<Animation>().isPlaying);

        // With the folder gone, a second show can only succeed by reusing the game and image
        // loaded the first time.
        Directory.Delete(folder, true);
        Popup.renderer.enabled = false;
        Tap(Find("show"));
        Assert.True(Popup.renderer.enabled);
        Assert.Equal("Test Hop", Popup.GetGame().Name);
        NoErrors();
    }

    [Fact]
    public void MarketOpensTheStoreUrlOfItsShopVersion() {
        Tap(Find("show"));
        foreach (part::ShopVersion shop in new[] { part::ShopVersion.ios, part::ShopVersion.android, part::ShopVersion.microsoft, part::ShopVersion.amazon }) {
            Find<part::PopupMarket>("market").shopVersion = shop;
            Tap(Find("market"));
        }
        // The four shop versions open the ios, googleplay, microsoftstore and amazon URLs in that
        // order.
        Assert.Equal(new[] { "OpenURL i", "OpenURL g", "OpenURL m", "OpenURL a" }, log.FindAll(l => l.StartsWith("OpenURL")));
    }

    [Fact]
    public void ExitTapAndEscapeHideTheBannerAndShrinkItsParent() {
        Tap(Find("show"));
        Tap(Find("exit"));
        Assert.False(Popup.renderer.enabled);
        Assert.Equal(Vector3.zero, Find("Popup").transform.localScale);

        // Restores the scale that exit set to zero, so the second show is visible before Escape
        // hides it again.
        Find("Popup").transform.localScale = Vector3.one;
        Tap(Find("show"));
        Assert.True(Popup.renderer.enabled);
        Host.Key(KeyCode.Escape);
        Host.Run(0.1f);
        Assert.False(Popup.renderer.enabled);
        Assert.Equal(Vector3.zero, Find("Popup").transform.localScale);
        NoErrors();
    }
}
