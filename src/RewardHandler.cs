/*
 * Connects the manager's shared reward video to inspector events. A request loads the video and
 * subscribes this component. onLoaded fires once the video is ready, and onRewarded fires when the
 * player earns the reward. OnDestroy unsubscribes and clears listeners, so the shared instance
 * stops calling a destroyed component.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

public class RewardHandler : MonoBehaviour
{
    public UnityEvent onLoaded = new UnityEvent();
    public UnityEvent onRewarded = new UnityEvent();

    /// <summary>
    /// The manager returns one plugin-wide instance, so several handlers subscribe to the same
    /// object and each one receives every load and reward.
    /// </summary>
    RewardBasedVideoAd ad;
    bool loaded = false;

    public void RequestRewardAd()
    {
        ad = IxneliaAdManager.Instance.RequestReward();
        InitEvents();
    }

    public void RequestRewardAd(string name)
    {
        ad = IxneliaAdManager.Instance.RequestReward(-1, name);
        InitEvents();
    }

    public void RequestRewardAd(int id)
    {
        ad = IxneliaAdManager.Instance.RequestReward(id);
        InitEvents();
    }

    /// <summary>
    /// Each handler is subscribed to the shared instance once, however often it is requested, so a
    /// video raises onRewarded once.
    /// </summary>
    private void InitEvents()
    {
        if (ad == null)
        {
            return;
        }
        // If the video is already loaded, onLoaded fires right away instead of waiting for
        // OnAdLoaded.
        if (ad.IsLoaded())
        {
            onLoaded.Invoke();
            loaded = true;
        }
        else
        {
            ad.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            ad.OnAdLoaded += HandleRewardBasedVideoLoaded;
        }
        ad.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        ad.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    public void ShowRewardAd()
    {
        Debug.Log("AD - show Reward");

        if (ad == null)
        {
            return;
        }
        // A video that has not loaded yet is not shown, and no event fires.
        if (ad.IsLoaded())
        {
            ad.Show();
        }
    }

    private void OnDestroy()
    {
        if (ad != null)
        {
            ad.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            ad.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        }

        onLoaded.RemoveAllListeners();
        onRewarded.RemoveAllListeners();
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        onLoaded.Invoke();
        loaded = true;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        onRewarded.Invoke();
    }
}
