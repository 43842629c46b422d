using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class RewardTests
{
    static RewardBasedVideoAd Video => RewardBasedVideoAd.Instance;

    [Fact]
    public void SceneRewardLoadsRewardsAndPreloadsTheNext()
    {
        Game.Use(Game.Slots());
        RewardHandler handler = Game.Scene<RewardHandler>();
        int loaded = 0, rewarded = 0;
        handler.onLoaded.AddListener(() => loaded++);
        handler.onRewarded.AddListener(() => rewarded++);

        handler.RequestRewardAd("coins");
        handler.RequestRewardAd("coins");
        // Each request raises onLoaded, even when the video is already loaded for the same unit.
        Assert.Equal(2, loaded);

        handler.ShowRewardAd();
        Assert.Equal(1, rewarded);
        // After the show, the video is loaded again for the same unit.
        Assert.True(Video.IsLoaded());
        Assert.Equal("unit/coins", Video.UnitId);
        Object.Destroy(handler.gameObject);
    }

    [Fact]
    public void SceneRewardWaitsForALaterLoad()
    {
        IxneliaAdManager.MyAd[] slots = Game.Use(Game.Slots());
        slots[2].adUnitId = "";
        RewardHandler handler = Game.Scene<RewardHandler>();
        int loaded = 0;
        handler.onLoaded.AddListener(() => loaded++);

        handler.RequestRewardAd();
        handler.RequestRewardAd();
        Assert.False(Video.IsLoaded());
        Assert.Equal(0, loaded);

        slots[2].adUnitId = "unit/coins";
        // The manager's own request, made after the id is restored, still reaches the waiting
        // handler, which raises onLoaded once.
        IxneliaAdManager.Instance.RequestReward();
        Assert.Equal(1, loaded);
        Object.Destroy(handler.gameObject);
    }

    [Fact]
    public void StaticRewardRaisesEachEventOncePerRequestUntilCleanedUp()
    {
        Game.Use(Game.Slots());
        int loaded = 0, rewarded = 0;
        RewardHandlerStatic.onLoaded.AddListener(() => loaded++);
        RewardHandlerStatic.onRewarded.AddListener(() => rewarded++);

        RewardHandlerStatic.RequestRewardAd(2);
        Assert.Equal(1, loaded);
        Assert.True(RewardHandlerStatic.loaded);

        RewardHandlerStatic.ShowRewardAd();
        Assert.Equal(1, rewarded);
        Assert.False(RewardHandlerStatic.loaded);

        // The manager preloaded the next video, but the reward subscription was used up.
        RewardHandlerStatic.ShowRewardAd();
        Assert.Equal(1, rewarded);
        RewardHandlerStatic.RequestRewardAd();
        RewardHandlerStatic.RequestRewardAd();
        RewardHandlerStatic.ShowRewardAd();
        Assert.Equal(2, rewarded);

        RewardHandlerStatic.CleanUp();
        RewardHandlerStatic.RequestRewardAd();
        RewardHandlerStatic.ShowRewardAd();
        // The three requests made before CleanUp gave three loads, and neither count rises
        // afterwards.
        Assert.Equal(3, loaded);
        Assert.Equal(2, rewarded);
    }
}
