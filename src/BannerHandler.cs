/*
 * Asks the shared ad manager for a banner by default slot, index or name, shows it, and hides it
 * again when this component is disabled or destroyed.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class BannerHandler : MonoBehaviour
{
    BannerView ad;

    public void ShowBannerAd()
    {
        ad = IxneliaAdManager.Instance.RequestBanner();
        // This is null when ads are unsupported or no banner slot exists.
        ad?.Show();
    }

    public void ShowBannerAd(string name)
    {
        ad = IxneliaAdManager.Instance.RequestBanner(-1, name);
        ad?.Show();
    }

    public void ShowBannerAd(int id)
    {
        ad = IxneliaAdManager.Instance.RequestBanner(id);
        ad?.Show();
    }

    void OnDestroy()
    {
        Debug.Log($"Ads: Banner handler - OnDestroy - {ad}");
        HideAndDestroy();
    }

    private void OnDisable()
    {
        Debug.Log($"Ads: Banner handler - OnDisable - {ad}");
        HideAndDestroy();
    }

    void HideAndDestroy()
    {
        if (ad == null)
        {
            return;
        }

        ad.Hide();
    }
}
