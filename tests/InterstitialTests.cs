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
        handler.ShowAd();
        Assert.True(second.IsLoaded());
        Assert.False(second.Shown);

        handler.isShowing = false;
        handler.dontShow = true;
        handler.ShowAd();
        handler.RequestInterstitialAd(1);
        Assert.False(second.Shown);
        Assert.Same(second, slot.interstitial);

        Object.Destroy(handler.gameObject);
        Assert.True(second.Destroyed);
    }

    [Fact]
    public void StaticInterstitialShowsThenIsDestroyed()
    {
        IxneliaAdManager.MyAd slot = Game.Use(Game.Slots())[1];
        InterstitialHandlerStatic.isShowing = false;

        InterstitialHandlerStatic.RequestInterstitialAd("menu");
        InterstitialAd ad = slot.interstitial;
        InterstitialHandlerStatic.ShowAd();
        Assert.True(ad.Shown);

        InterstitialHandlerStatic.HideAndDestroy();
        Assert.True(ad.Destroyed);
    }
}
