/*
 * All callers share one banner reference: it is shown on request and hidden only when
 * HideAndDestroy is called.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class BannerHandlerStatic : MonoBehaviour
{
    /// <summary>
    /// Each request overwrites this, so HideAndDestroy acts only on the most recent banner.
    /// </summary>
    static BannerView ad;

    public static void ShowBannerAd()
    {
        Debug.Log("ShowBannerAd");
        ad = IxneliaAdManager.Instance.RequestBanner();
        ad?.Show();
    }

    public static void ShowBannerAd(string name)
    {
        ad = IxneliaAdManager.Instance.RequestBanner(-1, name);
        ad?.Show();
    }

    public static void ShowBannerAd(int id)
    {
        ad = IxneliaAdManager.Instance.RequestBanner(id);
        ad?.Show();
    }

    public static void HideAndDestroy()
    {
        if (ad == null)
        {
            return;
        }

        ad.Hide();
    }
}
