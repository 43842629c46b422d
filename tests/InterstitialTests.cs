using System.IO;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class InterstitialTests
{
    [Fact]
    public void SceneInterstitialShowsOnceUnlessHeldBackAndDiesWithItsObject()
    {
        IxneliaAdManager.MyAd slot = Game.Use(Game.Slots())[1];
        InterstitialHandler handler = Game.Scene<InterstitialHandler>();

        handler.RequestInterstitialAd();
        InterstitialAd first = slot.interstitial;
        handler.ShowAd();
        Assert.True(first.Shown);

        handler.RequestInterstitialAd("menu");
        InterstitialAd second = slot.interstitial;
        Assert.NotSame(first, second);
        // isShowing is expected to stay set after the first show, so this show is held back even
        // though the second ad has loaded.
        handler.ShowAd();
        Assert.True(second.IsLoaded());
        Assert.False(second.Shown);

        handler.isShowing = false;
        handler.dontShow = true;
        handler.ShowAd();
        // With dontShow set, neither the show nor a request by index 1 may touch the slot: it
        // keeps the same loaded, unshown ad.
        handler.RequestInterstitialAd(1);
        Assert.False(second.Shown);
        Assert.Same(second, slot.interstitial);

        // Destroying the object runs OnDisable and then OnDestroy, yet the ad is destroyed once.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Object.Destroy(handler.gameObject);
        System.Console.SetOut(console);
        Assert.True(second.Destroyed);
        Assert.Single(Regex.Matches(log.ToString(), ": destroyed"));
    }

    [Fact]
    public void StaticInterstitialShowsThenIsDestroyed()
    {
        IxneliaAdManager.MyAd slot = Game.Use(Game.Slots())[1];
        // isShowing is static and may be left set by an earlier test, so it is cleared before the
        // first show.
        InterstitialHandlerStatic.isShowing = false;

        InterstitialHandlerStatic.RequestInterstitialAd("menu");
        InterstitialAd ad = slot.interstitial;
        InterstitialHandlerStatic.ShowAd();
        Assert.True(ad.Shown);

        InterstitialHandlerStatic.HideAndDestroy();
        Assert.True(ad.Destroyed);
    }
}
