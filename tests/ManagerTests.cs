/*
 * Checks, through the one manager from Game, that start-up keeps a single instance and disables
 * ads when no app id was set. Also checks that slot lookup falls back from index to name to type,
 * that a banner is renewed after its timeout, that spaces are stripped from unit ids, that each
 * size type maps to its AdSize, and that test mode swaps in the test unit ids.
 */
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
        // Both statics are cleared so the next manager starts as if it were the first; the finally
        // block restores them for the other tests.
        IxneliaAdManager.ADSupportedApplication = false;
        GameObject unset = new GameObject("Ads unset");
        unset.SetActive(false);
        IxneliaAdManager placeholder = unset.AddComponent<IxneliaAdManager>();
        placeholder.AndroidAds = Game.Slots();
        unset.SetActive(true);
        // The placeholder's start hooks its handler onto the shared reward video's OnAdClosed, and
        // unhooking it keeps this manager out of later reward tests.
        RewardBasedVideoAd.Instance.OnAdClosed -= placeholder.HandleRewardBasedVideoClosed;
        try
        {
            Assert.False(IxneliaAdManager.ADSupportedApplication);
            // While ADSupportedApplication is false, each request method is expected to return
            // null.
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

public class SlotTests
{
    static IxneliaAdManager Manager => Game.Manager;

    [Fact]
    public void LookupFallsFromIndexToNameToFirstOfTheType()
    {
        IxneliaAdManager.MyAd[] slots = Game.Use(Game.Slots());
        // Index 1 is an interstitial slot, so the banner lookup falls back to the name "bottom",
        // which is slot 3.
        BannerView byName = Manager.RequestBanner(1, "bottom");
        Assert.Same(slots[3].banner, byName);
        // Neither index 1 nor the name "menu" gives a banner, so the lookup falls back to the
        // first banner, slot 0.
        BannerView first = Manager.RequestBanner(1, "menu");
        Assert.NotNull(first);
        Assert.Same(slots[0].banner, first);

        // With only a banner and a reward slot left, the interstitial lookup finds nothing by
        // index, name or type.
        Game.Use(new[] { slots[0], slots[2] });
        Assert.Null(Manager.RequestInterstitial(0, "menu"));
    }

    [Fact]
    public void BannerIsKeptInsideTheRenewWindowAndReplacedAfterIt()
    {
        IxneliaAdManager.MyAd slot = Game.Use(Game.Slots())[0];
        // A 0.2 s window: a repeat request inside it returns the same banner, while one after the
        // 300 ms sleep gets a new loaded banner and the old one destroyed.
        Manager.bannerRenewTimeoutSec = 0.2f;
        try
        {
            BannerView first = Manager.RequestBanner(0);
            Assert.Same(first, Manager.RequestBanner(0));

            System.Threading.Thread.Sleep(300);
            BannerView second = Manager.RequestBanner(0);
            Assert.NotSame(first, second);
            Assert.True(first.Destroyed);
            Assert.True(second.IsLoaded());
        }
        finally
        {
            Manager.bannerRenewTimeoutSec = 80;
        }
    }

    [Fact]
    public void UnitIdsLoseTheirSpaces()
    {
        IxneliaAdManager.MyAd[] slots = Game.Use(Game.Slots());
        slots[0].adUnitId = " unit / top ";
        slots[1].adUnitId = " unit / menu ";

        // Spaces inside the id are removed too, so " unit / top " becomes "unit/top".
        Assert.Equal("unit/top", Manager.RequestBanner().UnitId);
        Assert.Equal("unit/menu", Manager.RequestInterstitial().interstitial.UnitId);
    }

    [Fact]
    public void EachSizeTypeGivesItsAdSize()
    {
        var sizes = new (IxneliaAdManager.AdSizeTypes, AdSize)[]
        {
            (IxneliaAdManager.AdSizeTypes.Banner, AdSize.Banner),
            (IxneliaAdManager.AdSizeTypes.MediumRectangle, AdSize.MediumRectangle),
            (IxneliaAdManager.AdSizeTypes.IABBanner, AdSize.IABBanner),
            (IxneliaAdManager.AdSizeTypes.Leaderboard, AdSize.Leaderboard),
            (IxneliaAdManager.AdSizeTypes.SmartBanner, AdSize.SmartBanner),
        };
        foreach ((IxneliaAdManager.AdSizeTypes type, AdSize size) in sizes)
        {
            Game.Use(new[] { Game.Slot("sized", IxneliaAdManager.AdType.Banner, "unit/sized", type) });
            Assert.Same(size, Manager.RequestBanner().Size);
        }
    }

    [Fact]
    public void TestModeLoadsGooglesTestUnits()
    {
        Game.Use(Game.Slots());
        Manager.adTest = true;
        try
        {
            Assert.Equal("ca-app-pub-3940256099942544/6300978111", Manager.RequestBanner().UnitId);
            // Either of the two test interstitial ids is accepted.
            Assert.Contains(Manager.RequestInterstitial().interstitial.UnitId,
                new[] { "ca-app-pub-3940256099942544/1033173712", "ca-app-pub-3940256099942544/8691691433" });
            Assert.Equal("ca-app-pub-3940256099942544/5224354917", Manager.RequestReward().UnitId);
        }
        finally
        {
            Manager.adTest = false;
        }
    }
}
