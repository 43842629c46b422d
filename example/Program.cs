// Does the engine's part for one scene: creates the objects, sets what the inspector would set, and
// presses what the UI buttons would press. Everything printed comes from the scripts and the stand-ins.
using GoogleMobileAds.Api;
using UnityEngine;
using static IxneliaAdManager;

GameObject ads = new GameObject("Ads");
// Inactive so the manager's Awake and Start wait until its app id and slots are set below; on an
// active object AddComponent runs them at once.
ads.SetActive(false);
IxneliaAdManager manager = ads.AddComponent<IxneliaAdManager>();
manager.appIdAndroid = "ca-app-pub-1111111111111111~1111111111";
manager.AndroidAds = new[]
{
    new MyAd { name = "bottom", adType = AdType.Banner, adUnitId = "ca-app-pub-1111111111111111/1000000001", position = AdPosition.Bottom },
    new MyAd { name = "level end", adType = AdType.Interstitial, adUnitId = "ca-app-pub-1111111111111111/1000000002" },
    new MyAd { name = "extra life", adType = AdType.RewardedVideo, adUnitId = "ca-app-pub-1111111111111111/1000000003", reward = 1 },
};
ads.SetActive(true);

GameObject scene = new GameObject("Level");
BannerHandler banner = scene.AddComponent<BannerHandler>();
InterstitialHandler interstitial = scene.AddComponent<InterstitialHandler>();
RewardHandler reward = scene.AddComponent<RewardHandler>();
reward.onLoaded.AddListener(() => Debug.Log("Game: the extra-life button is enabled"));
reward.onRewarded.AddListener(() => Debug.Log("Game: the player gets an extra life"));

Debug.Log("--- per-scene handlers");
banner.ShowBannerAd("bottom");
interstitial.RequestInterstitialAd();
interstitial.ShowAd();
reward.RequestRewardAd();
reward.ShowRewardAd();

Debug.Log("--- static handlers");
RewardHandlerStatic.onLoaded.AddListener(() => Debug.Log("Game: the shop's free-coins button is enabled"));
RewardHandlerStatic.onRewarded.AddListener(() => Debug.Log("Game: the player gets free coins"));
BannerHandlerStatic.ShowBannerAd("bottom");
InterstitialHandlerStatic.RequestInterstitialAd();
InterstitialHandlerStatic.ShowAd();
RewardHandlerStatic.RequestRewardAd();
RewardHandlerStatic.ShowRewardAd();
// Static handlers belong to no scene object, so destroying the scene doesn't reach them; they are
// released here by hand.
BannerHandlerStatic.HideAndDestroy();
InterstitialHandlerStatic.HideAndDestroy();
RewardHandlerStatic.CleanUp();

Debug.Log("--- the scene unloads");
// Destroys the handlers with their object, running each one's OnDisable and then OnDestroy.
Object.Destroy(scene);
