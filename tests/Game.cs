using UnityEngine;
using Xunit;
using static IxneliaAdManager;

// The scripts keep static state, as in the game: one manager for the run, tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Does the engine's part for the tests, as the example does: one manager for the whole run.</summary>
static class Game
{
    public static readonly IxneliaAdManager Manager = Start();

    static IxneliaAdManager Start()
    {
        GameObject ads = new GameObject("Ads");
        ads.SetActive(false);
        IxneliaAdManager manager = ads.AddComponent<IxneliaAdManager>();
        manager.appIdAndroid = "ca-app-pub-1111111111111111~1111111111";
        manager.AndroidAds = Slots();
        ads.SetActive(true);
        return manager;
    }

    public static MyAd Slot(string name, AdType type, string unitId, AdSizeTypes size = AdSizeTypes.Banner) =>
        new MyAd { name = name, adType = type, adUnitId = unitId, size = size };

    /// <summary>Fresh slots, as the inspector would list them: banners at 0 and 3.</summary>
    public static MyAd[] Slots() => new[]
    {
        Slot("top", AdType.Banner, "unit/top"),
        Slot("menu", AdType.Interstitial, "unit/menu"),
        Slot("coins", AdType.RewardedVideo, "unit/coins"),
        Slot("bottom", AdType.Banner, "unit/bottom"),
    };

    /// <summary>Gives the one manager fresh slots for a test, so that no banner is left from another.</summary>
    public static MyAd[] Use(MyAd[] slots)
    {
        Manager.ads = slots;
        return slots;
    }

    /// <summary>A scene object with one script on it.</summary>
    public static T Scene<T>() where T : MonoBehaviour, new() => new GameObject("Scene").AddComponent<T>();
}
