using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// Scene-surviving singleton that picks ad slots by index, name or type and loads them through the
/// Google Mobile Ads plugin. Every request returns null while ADSupportedApplication is false.
/// </summary>
public class IxneliaAdManager : MonoBehaviour
{
    /// <summary>
    /// Set true in Awake only when the app id is non-empty and differs from the placeholder text.
    /// </summary>
    public static bool ADSupportedApplication = false;

    public static IxneliaAdManager Instance;

    public string appIdAndroid = "unexpected_platform";
    public string appIdIos = "unexpected_platform";

    private string appId = "";

    /// <summary>
    /// Active slot list, filled in Awake from iOSAds on iOS and from AndroidAds elsewhere. GetAd
    /// searches only this array.
    /// </summary>
    [Space(10)]
    public MyAd[] ads;
    public MyAd[] AndroidAds;
    public MyAd[] iOSAds;

    /// <summary>
    /// Minimum seconds between reloads of one banner slot. Requests inside this window get the
    /// existing banner back.
    /// </summary>
    [Space(10)]
    public float bannerRenewTimeoutSec = 80;

    public enum AdType
    {
        Banner,
        Interstitial,
        RewardedVideo,
    }

    /// <summary>
    /// Slot config set in the inspector. The NonSerialized fields are runtime state and start empty
    /// on every run.
    /// </summary>
    [Serializable]
    public class MyAd
    {
        [Tooltip("ajanlott azt a nevet beallitani, amit admob-on hasznalunk")]
        public string name;
        public string adUnitId;
        public AdType adType;
        [Header("reward config")]
        public int reward;
        [Header("banner config")]
        public AdSizeTypes size;
        public AdPosition position;

        [NonSerialized]
        public BannerView banner;
        /// <summary>
        /// Time.realtimeSinceStartup after which RequestBanner reloads this slot. It defaults to 0,
        /// so the first request loads.
        /// </summary>
        [NonSerialized]
        public float nextRequestTime;
        /// <summary>
        /// Detaches the manager's log handlers from the slot's current banner or interstitial. It
        /// is null until the slot is first requested.
        /// </summary>
        [NonSerialized]
        public Action destroyHandler;
        [NonSerialized]
        public InterstitialAd interstitial;
    }

    public enum AdSizeTypes
    {
        Banner,
        MediumRectangle,
        IABBanner,
        Leaderboard,
        SmartBanner,
    }

    /// <summary>
    /// When set, configured unit ids are replaced by the test ids below.
    /// </summary>
    public bool adTest;

    void Awake()
    {
        // A later copy removes only this component, so the first instance stays the singleton.
        if (Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        // Keeps the manager and its reward video subscriptions alive across scene loads.
        DontDestroyOnLoad(gameObject);


#if UNITY_IOS
        appId = appIdIos;
        ads = iOSAds;
#else
        appId = appIdAndroid;
        ads = AndroidAds;
#endif

        if (!string.IsNullOrEmpty(appId) && appId != "unexpected_platform")
        {
            IxneliaAdManager.ADSupportedApplication = true;
        }
        // Initialized even when ads are unsupported. Requests still return early on the flag.
        MobileAds.Initialize(appId);


        // The reward video is one plugin-wide instance, so these handlers are attached once and
        // every reward slot shares them.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Substituted when adTest is on. Interstitials pick the full-screen or the video one at
    /// random.
    /// </summary>
    string testBanner = "ca-app-pub-3940256099942544/6300978111";
    string testInterstitial = "ca-app-pub-3940256099942544/1033173712"; //full screen tipusu
    string testInterstitialVideo = "ca-app-pub-3940256099942544/8691691433"; //video tipusu
    string testRewardedVideo = "ca-app-pub-3940256099942544/5224354917";
    string testNativeAdvanced = "ca-app-pub-3940256099942544/2247696110";
    string testNativeAdvancedVideo = "ca-app-pub-3940256099942544/1044960115";

    public BannerView RequestBanner(int myAdsId = -1, string adName = "")
    {
        Debug.Log($"Ads RequestBanner {myAdsId} - {adName}");

        if (!ADSupportedApplication)
        {
            return null;
        }

        MyAd ad = GetAd(AdType.Banner, myAdsId, adName);
        if (ad == null)
        {
            Debug.LogWarning("MISSING AD TYPE");
            return null;
        }

        string adUnitId = ad.adUnitId;
        if (adTest)
        {
            adUnitId = testBanner;
        }

        // Inside the renew window the same banner is returned unchanged. For example, loaded at 10
        // s with an 80 s timeout, requests before 90 s reuse it.
        if (ad.nextRequestTime < Time.realtimeSinceStartup)
        {
            // The old banner's handlers are detached and the banner destroyed before a new one
            // takes its place in the slot.
            if (ad.banner != null)
            {
                ad.destroyHandler();
                ad.banner.Destroy();
            }

            // Spaces are stripped so that unit ids entered with spaces still match.
            ad.banner = new BannerView(adUnitId.Replace(" ", ""), GetSize(ad), ad.position);
            ad.banner.OnAdLoaded += HandleOnAdLoaded;
            ad.banner.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            ad.banner.OnAdOpening += HandleOnAdOpened;
            ad.banner.OnAdClosed += HandleOnAdClosed;
            ad.banner.OnAdLeavingApplication += HandleOnAdLeavingApplication;
            // Reads ad.banner when invoked, so it acts on whichever banner the slot holds at that
            // moment.
            ad.destroyHandler = () =>
            {
                ad.banner.OnAdLoaded -= HandleOnAdLoaded;
                ad.banner.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
                ad.banner.OnAdOpening -= HandleOnAdOpened;
                ad.banner.OnAdClosed -= HandleOnAdClosed;
                ad.banner.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
            };

            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("TEST_DEVICE_ID")
                .Build();

            ad.banner.LoadAd(request);
            // The timer starts when the load is requested, not when it completes or fails.
            ad.nextRequestTime = Time.realtimeSinceStartup + bannerRenewTimeoutSec;
        }

        return ad.banner;
    }

    public MyAd RequestInterstitial(int myAdsId = -1, string adName = "")
    {
        Debug.Log($"Ads RequestInterstitial {myAdsId} - {adName}");

        if (!ADSupportedApplication)
        {
            return null;
        }

        MyAd ad = GetAd(AdType.Interstitial, myAdsId, adName);
        if (ad == null)
        {
            Debug.LogWarning("MISSING AD TYPE");
            return null;
        }

        string adUnitId = ad.adUnitId;
        if (adTest)
        {
            adUnitId = UnityEngine.Random.value > 0.5f ? testInterstitial : testInterstitialVideo;
        }

        // Every call builds a new interstitial and replaces the slot's interstitial and
        // destroyHandler. The previous one is left to whoever held it.
        ad.interstitial = new InterstitialAd(adUnitId.Replace(" ", ""));
        ad.interstitial.OnAdLoaded += HandleOnAdLoaded;
        ad.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        ad.interstitial.OnAdOpening += HandleOnAdOpened;
        ad.interstitial.OnAdClosed += HandleOnAdClosed;
        ad.interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        ad.destroyHandler = () =>
        {
            ad.interstitial.OnAdLoaded -= HandleOnAdLoaded;
            ad.interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
            ad.interstitial.OnAdOpening -= HandleOnAdOpened;
            ad.interstitial.OnAdClosed -= HandleOnAdClosed;
            ad.interstitial.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
        };

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID")
            .Build();

        ad.interstitial.LoadAd(request);

        return ad;
    }

    int sessionFailedCounter = 0;


    RewardBasedVideoAd rewardBasedVideo;
    string latestRewardAdId;

    bool requestingReward = false;
    /// <summary>
    /// reload reuses the last resolved unit id, test id included. Without a stored id it falls back
    /// to a normal slot lookup.
    /// </summary>
    public RewardBasedVideoAd RequestReward(int myAdsId = -1, string adName = "", bool reload = false)
    {
        requestingReward = true;
        Debug.Log($"Ads RequestReward {myAdsId} - {adName}");

        if (!ADSupportedApplication)
        {
            return null;
        }

        string adUnitId = "";
        if (reload && string.IsNullOrEmpty(latestRewardAdId) == false)
        {
            adUnitId = latestRewardAdId;
        }
        else
        {
            MyAd ad = GetAd(AdType.RewardedVideo, myAdsId, adName);
            if (ad == null)
            {
                Debug.LogWarning("MISSING AD TYPE");
                return null;
            }
            adUnitId = ad.adUnitId;
            if (adTest)
            {
                adUnitId = testRewardedVideo;
            }
            latestRewardAdId = adUnitId;
        }

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID")
            .Build();

        Debug.Log("r " + request);
        Debug.Log("a " + adUnitId);

        // Loads into the shared instance and returns that same object, so handlers attached by any
        // caller see every reward load.
        rewardBasedVideo.LoadAd(request, adUnitId);


        return rewardBasedVideo;
    }





    //Internal methods

    MyAd GetAd(AdType type, int myAdsId, string adName)
    {
        // Lookup order is a valid index of the right type, then a matching name and type, then the
        // first slot of that type. It returns null when no slot has the type. For example, index 2
        // holding a banner while an interstitial is asked for falls through to the later searches.
        if (myAdsId >= 0 && ads.Length > myAdsId)
        {
            MyAd ad = ads[myAdsId];
            if (ad.adType == type)
            {
                return ad;
            }
            else
            {
                Debug.Log(string.Format("nem talalhato a {0} helyen {1} tipusu hirdetes", myAdsId, type.ToString()));
            }
        }

        if (string.IsNullOrEmpty(adName) == false)
        {
            for (int i = 0; i < ads.Length; i++)
            {
                MyAd ad = ads[i];
                if (ad.name == adName && ad.adType == type)
                {
                    return ad;
                }
            }
            Debug.Log(string.Format("nem talalhato \"{0}\" nevu es {1} tipusu hirdetes", adName, type.ToString()));
        }

        for (int i = 0; i < ads.Length; i++)
        {
            MyAd ad = ads[i];
            if (ad.adType == type)
            {
                return ad;
            }
        }

        Debug.Log(string.Format("nem talalhato {0} tipusu hirdetes", type.ToString()));
        return null;
    }

    AdSize GetSize(MyAd ad)
    {
        switch (ad.size)
        {
            case AdSizeTypes.IABBanner: return AdSize.IABBanner;
            case AdSizeTypes.Leaderboard: return AdSize.Leaderboard;
            case AdSizeTypes.MediumRectangle: return AdSize.MediumRectangle;
            case AdSizeTypes.SmartBanner: return AdSize.SmartBanner;

            // Banner and any unlisted size map to the standard banner size.
            default: return AdSize.Banner;
        }
    }



    /// <summary>
    /// Shared by banners and interstitials; these handlers only log.
    /// </summary>
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        print("HandleAdLeavingApplication event received");
    }






    /// <summary>
    /// requestingReward is cleared on load or failure and set again while a request or playback is
    /// under way.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        requestingReward = false;
        Debug.Log("Ads: HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        requestingReward = false;
        Debug.Log("Ads: HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        requestingReward = true;
        Debug.Log("Ads: HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        requestingReward = true;
        Debug.Log("Ads: HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("Ads: HandleRewardBasedVideoClosed event received");
        // After a video closes, the next one is preloaded with the last unit id so a later show
        // finds it ready.
        RequestReward(-1, "", true);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("Ads: HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("Ads: HandleRewardBasedVideoLeftApplication event received");
    }
}
