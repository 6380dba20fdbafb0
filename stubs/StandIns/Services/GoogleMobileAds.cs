// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): blank ads that load, open and
// close over simulated time; a load fails while the network is unreachable.
using System;
using UnityEngine.Internal;

namespace GoogleMobileAds
{
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Player.Print("ad", "AdMob initialized with app id " + appId); }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner"), SmartBanner = new AdSize("SmartBanner"), MediumRectangle = new AdSize("MediumRectangle");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public abstract class BlankAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string description;
        bool loaded, destroyed;

        protected void Load()
        {
            Player.Schedule(0.5f, () =>
            {
                if (destroyed) return;
                if (!Player.Settings.Online)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                    return;
                }
                loaded = true;
                Loaded();
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        protected virtual void Loaded() { }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded || destroyed) return;
            loaded = false;
            Player.Print("ad", "AdMob " + description + " playing");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // The stub closes the ad by itself one simulated second after Show, whereas a real
            // full-screen ad stays open until the user dismisses it.
            Player.Schedule(1f, () =>
            {
                Player.Print("ad", "AdMob " + description + " closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class BannerView : BlankAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { description = "banner " + size + " at " + position + " (" + adUnitId + ")"; }

        public void LoadAd(AdRequest request) { Load(); }

        protected override void Loaded() { Player.Print("ad", "AdMob " + description + " shown"); }

        public new void Destroy()
        {
            base.Destroy();
            Player.Print("ad", "AdMob banner removed");
        }
    }

    public class InterstitialAd : BlankAd
    {
        public InterstitialAd(string adUnitId) { description = "interstitial (" + adUnitId + ")"; }

        public void LoadAd(AdRequest request) { Load(); }
    }

    public class RewardBasedVideoAd : BlankAd
    {
        static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            description = "rewarded video (" + adUnitId + ")";
            Load();
        }
    }
}
