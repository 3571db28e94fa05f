// Stand-in for the AdMob plug-in (GoogleMobileAds.Api, the legacy v3 API). No ad service is
// reached: every ad loads and says so (a rewarded video a second later, as a network would take),
// and a rewarded video that is shown plays through.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }
    public class Reward : EventArgs { }

    public class BannerView
    {
        internal static int showing;
        bool shown;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request)
        {
            if (!shown) { shown = true; showing++; Debug.Log("[ad] banner shown"); }
        }
        public void Destroy()
        {
            if (shown) { shown = false; showing--; Debug.Log("[ad] banner removed"); }
        }
    }

    public class InterstitialAd
    {
        internal static int shows;
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shows++;
            Debug.Log("[ad] interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            // Unlike the real plug-in, a load never fails and OnAdFailedToLoad is never raised;
            // OnAdLoaded fires one second of game time later unless this is no longer Instance or
            // is already loaded.
            StandIn.Engine.Later(1f, () =>
            {
                if (loaded || this != instance) return;
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }
        public bool IsLoaded() { return loaded; }

        /// <summary>Plays the video through: opening, started, rewarded, closed.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[ad] rewarded video played");
            // All four events are raised at once inside Show, with no playback time and no way to
            // skip the reward.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
