/*
 * Drives the ad bridge both through the level-3 ad screen and through AdunionIns directly, and
 * checks the Android calls that Host records, in order; each test starts from Host.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
    public AdTests()
    {
        Host.Reset();
    }

    private static string[] Calls()
    {
        // Shortens each recorded call to the last segment of its class name, the method and the
        // comma-joined arguments, so the expected lists stay readable.
        return Host.androidCalls.Select(c => c.className.Split('.').Last() + "." + c.method + "(" + string.Join(",", c.args) + ")").ToArray();
    }

    [Fact]
    public void AdScreenButtonsReachTheBridgeAfterTheInitCallsAndEscapeQuits()
    {
        Levels.Register();
        Application.LoadLevel(3);
        Host.Frame();
        Host.Click("Show game pause ad");
        Host.Frame();
        Host.Click("Show banner ad");
        Host.Frame();
        string activity = "com.unity3d.player.UnityPlayer.currentActivity";
        // The two init calls, both given the current-activity name, come before any button's call.
        Assert.Equal(new[] { "JoyAd4Unity.InitAdunionUnity(" + activity + ")", "LinkTool.InitLinkTool(" + activity + ")", "JoyAd4Unity.ShowAd(pause)", "JoyAd4Unity.ShowBannerAd(7)" }, Calls());
        Assert.Equal("com.letang.adunion", string.Join(".", Host.androidCalls[2].className.Split('.').SkipLast(1)));
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.quit);
    }

    [Fact]
    public void LinksAndBannerCallsPassOn()
    {
        AdunionIns ads = AdunionIns.Instance;
        ads.InitAdunionInsCs();
        // Drops the init calls so that only the four calls below are compared.
        Host.androidCalls.Clear();
        ads.LinkByDefaultBrowser("http://localhost/");
        ads.DetailByGooglePlay("game.id");
        ads.CloseBannerAdCs();
        ads.DestroyAdsCs();
        Assert.Equal(new[] { "LinkTool.LinkByDefaultBrowser(http://localhost/)", "LinkTool.DetailByGooglePlay(game.id)", "JoyAd4Unity.CloseBannerAd()", "JoyAd4Unity.DestroyAds()" }, Calls());
    }
}
