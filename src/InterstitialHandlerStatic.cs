/*
 * Static interstitial control shared by all callers: each request replaces the stored slot and ad,
 * ShowAd shows the ad once it has loaded, and HideAndDestroy must be called explicitly to release
 * it.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class InterstitialHandlerStatic : MonoBehaviour
{
    static InterstitialAd ad;
    static IxneliaAdManager.MyAd myAd;
    /// <summary>
    /// Set by ShowAd; while true, further ShowAd calls return early.
    /// </summary>
    public static bool isShowing;

    public static void RequestInterstitialAd()
    {
        myAd = IxneliaAdManager.Instance.RequestInterstitial();
        ad = myAd?.interstitial;
    }

    public static void RequestInterstitialAd(string name)
    {
        myAd = IxneliaAdManager.Instance.RequestInterstitial(-1, name);
        ad = myAd?.interstitial;
    }

    public static void RequestInterstitialAd(int id)
    {
        myAd = IxneliaAdManager.Instance.RequestInterstitial(id);
        ad = myAd?.interstitial;
    }

    public static void ShowAd()
    {
        Debug.Log("AD - show Interstitial");

        if (ad == null || isShowing)
        {
            return;
        }

        if (ad.IsLoaded())
        {
            ad.Show();
            isShowing = true;
        }
    }


    public static void HideAndDestroy()
    {
        if (ad == null && myAd == null)
        {
            return;
        }

        // Both references are cleared only when an ad is held, so ShowAd returns early until the
        // next request.
        if (ad != null)
        {
            if (myAd != null)
            {
                myAd.destroyHandler();
            }
            ad.Destroy();
            ad = null;
            myAd = null;
        }
    }
}
