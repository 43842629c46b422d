/*
 * Requesting stores the manager's interstitial slot and its ad. ShowAd displays the ad only once
 * it has loaded. Disabling or destroying the component removes the manager's log handlers and
 * destroys the ad. dontShow blocks both requesting and showing, and isShowing blocks a second Show
 * while it is set.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class InterstitialHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Start and never cleared, so it points at whichever handler started last.
    /// </summary>
    public static InterstitialHandler LatestInitedInstance;


    InterstitialAd ad;
    private IxneliaAdManager.MyAd myAd;
    public bool isShowing;

    public bool dontShow;


    void Start()
    {
        LatestInitedInstance = this;
    }

    public void RequestInterstitialAd()
    {
        if (dontShow)
        {
            return;
        }

        myAd = IxneliaAdManager.Instance.RequestInterstitial();
        ad = myAd?.interstitial;
    }

    public void RequestInterstitialAd(string name)
    {
        if (dontShow)
        {
            return;
        }

        myAd = IxneliaAdManager.Instance.RequestInterstitial(-1, name);
        ad = myAd?.interstitial;
    }

    public void RequestInterstitialAd(int id)
    {
        if (dontShow)
        {
            return;
        }

        myAd = IxneliaAdManager.Instance.RequestInterstitial(id);
        ad = myAd?.interstitial;
    }

    public void ShowAd()
    {
        Debug.Log("AD - show Interstitial");
        if (ad == null || dontShow || isShowing)
        {
            return;
        }

        // An ad that has not loaded yet is skipped without a message, so ShowAd must be called
        // again later.
        if (ad.IsLoaded())
        {
            ad.Show();
            isShowing = true;
        }
    }


    void OnDestroy()
    {
        Debug.Log($"Ads: InterstitialHandler - OnDestroy - {ad}");
        HideAndDestroy();
    }

    private void OnDisable()
    {
        Debug.Log($"Ads: InterstitialHandler - OnDisable - {ad}");
        HideAndDestroy();
    }

    void HideAndDestroy()
    {
        if (ad == null && myAd == null)
        {
            return;
        }

        if (ad != null)
        {
            if (myAd != null)
            {
                // Removes the manager's log handlers before the ad is destroyed.
                myAd.destroyHandler();
            }
            ad.Destroy();
            ad = null;
            myAd = null;
        }
    }
}
