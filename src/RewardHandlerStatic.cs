/*
 * Connects the shared reward video to two static UnityEvents used by every caller. Requesting
 * loads the video and subscribes the handlers. Each handler unsubscribes itself when it fires, so
 * every load or reward raises its event once per request. loaded tracks a video that is ready and
 * unused, and CleanUp resets it, unsubscribes and drops all listeners.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

public class RewardHandlerStatic : MonoBehaviour
{
    public static UnityEvent onLoaded = new UnityEvent();
    public static UnityEvent onRewarded = new UnityEvent();
    /// <summary>
    /// True from load until the reward is granted or CleanUp runs.
    /// </summary>
    public static bool loaded { get; private set; } = false;

    private static RewardBasedVideoAd ad;

    public static void RequestRewardAd()
    {
        ad = IxneliaAdManager.Instance.RequestReward();
        InitEvents();
    }

    public static void RequestRewardAd(string name)
    {
        ad = IxneliaAdManager.Instance.RequestReward(-1, name);
        InitEvents();
    }

    public static void RequestRewardAd(int id)
    {
        ad = IxneliaAdManager.Instance.RequestReward(id);
        InitEvents();
    }

    private static void InitEvents()
    {
        if (ad == null)
        {
            return;
        }
        if (ad.IsLoaded())
        {
            onLoaded.Invoke();
            loaded = true;
        }
        else
        {
            // Removing before adding keeps a single subscription across repeated requests.
            ad.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            ad.OnAdLoaded += HandleRewardBasedVideoLoaded;
        }
        ad.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        ad.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    public static void ShowRewardAd()
    {
        Debug.Log("AD - show Reward");

        if (ad == null)
        {
            return;
        }
        if (ad.IsLoaded())
        {
            ad.Show();
        }
    }

    public static void CleanUp()
    {
        loaded = false;
        if (ad != null)
        {
            ad.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            ad.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        }

        // Static events keep their listeners across scene loads until they are removed here.
        onLoaded.RemoveAllListeners();
        onRewarded.RemoveAllListeners();
    }

    public static void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        if (ad != null)
        {
            // Because of this unsubscribe, the manager's reload after a close does not fire
            // onLoaded unless RequestRewardAd is called again.
            ad.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        }

        onLoaded.Invoke();
        loaded = true;
    }

    public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (ad != null)
        {
            ad.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        }

        loaded = false;
        onRewarded.Invoke();
    }
}
