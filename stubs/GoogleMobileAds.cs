// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api). It is not the plugin and
// reaches no ad service: a load completes at once, an empty unit id fails to load, and a shown
// interstitial or reward video is watched to its end at once. Every event prints one line naming
// what happened and the unit id, and each ad records its unit id and whether it is loaded, shown or
// destroyed, for the tests to read.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"[ads stand-in] initialized for app id {appId}");
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize MediumRectangle = new AdSize();
        public static readonly AdSize IABBanner = new AdSize();
        public static readonly AdSize Leaderboard = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>What the banner, the interstitial and the reward video share.</summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool loaded;
        public string UnitId { get; protected set; }
        public bool Shown { get; protected set; }
        public bool Destroyed { get; private set; }

        public bool IsLoaded() => loaded;

        public void Destroy()
        {
            Destroyed = true;
            loaded = false;
            Print("destroyed");
        }

        protected void Print(string what) => Console.WriteLine($"[ads stand-in] {GetType().Name} {UnitId}: {what}");

        protected void Load()
        {
            loaded = !string.IsNullOrEmpty(UnitId);
            if (!loaded)
            {
                Print("failed to load");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id was given" });
                return;
            }
            Print("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Opens the loaded full-screen ad; the player watches it through at once.</summary>
        protected bool Open()
        {
            if (!loaded)
            {
                return false;
            }
            Shown = true;
            Print("opening");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close()
        {
            loaded = false;
            Print("closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public AdSize Size { get; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            UnitId = adUnitId;
            Size = adSize;
        }

        public void LoadAd(AdRequest request) => Load();

        public void Show()
        {
            Shown = true;
            Print("shown");
        }

        public void Hide()
        {
            Shown = false;
            Print("hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            UnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load();

        public void Show()
        {
            if (Open())
            {
                Close();
            }
        }
    }

    /// <summary>The one reward video of the plugin, loaded again for each unit id.</summary>
    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            UnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open())
            {
                return;
            }
            Print("started");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            Print("rewarded");
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}
