using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ManagerTests
{
    [Fact]
    public void StartUpMakesOneManagerAndNeedsAnAppId()
    {
        IxneliaAdManager manager = Game.Manager;
        Assert.Same(manager, IxneliaAdManager.Instance);
        Assert.True(IxneliaAdManager.ADSupportedApplication);

        IxneliaAdManager second = new GameObject("Ads again").AddComponent<IxneliaAdManager>();
        Assert.False(second);
        Assert.Same(manager, IxneliaAdManager.Instance);

        // A game whose app id was left at the placeholder: a fresh start, then the run's manager back.
        IxneliaAdManager.Instance = null;
        IxneliaAdManager.ADSupportedApplication = false;
        GameObject unset = new GameObject("Ads unset");
        unset.SetActive(false);
        IxneliaAdManager placeholder = unset.AddComponent<IxneliaAdManager>();
        placeholder.AndroidAds = Game.Slots();
        unset.SetActive(true);
        RewardBasedVideoAd.Instance.OnAdClosed -= placeholder.HandleRewardBasedVideoClosed;
        try
        {
            Assert.False(IxneliaAdManager.ADSupportedApplication);
            Assert.Null(placeholder.RequestBanner());
            Assert.Null(placeholder.RequestInterstitial());
            Assert.Null(placeholder.RequestReward());
        }
        finally
        {
            IxneliaAdManager.Instance = manager;
            IxneliaAdManager.ADSupportedApplication = true;
        }
    }
}
