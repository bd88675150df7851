// Stand-ins for Unity Ads (UnityEngine.Advertisements) and Google Mobile Ads (GoogleMobileAds.Api).
// No ad network is reached: once initialised an ad is ready, and showing one completes at once
// (on the next frame, after the caller has attached its handlers). A test may make the next show
// fail or be skipped, or the next load fail.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult nextResult = ShowResult.Finished;
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            PlayerReport.Add("ad " + placementId + " " + result);
            options?.resultCallback?.Invoke(result);
        }

        public static void Reset() { isInitialized = false; nextResult = ShowResult.Finished; }
    }
}

namespace GoogleMobileAds.Api
{
    using UnityEngine;

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            PlayerReport.Add("ad interstitial " + adUnitId);
            Time.Schedule(0, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }

    public class RewardBasedVideoAd
    {
        // Set by a test: the next show fails to load instead of rewarding; the next load fails (no fill).
        public static bool failNext, failNextLoad;
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = !failNextLoad;
            if (!loaded) Time.Schedule(0, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
            failNextLoad = false;
        }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            bool fail = failNext;
            failNext = false;
            PlayerReport.Add("ad rewarded video " + (fail ? "failed" : "rewarded"));
            Time.Schedule(0, () =>
            {
                if (fail) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                else OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public static void Reset() { Instance = new RewardBasedVideoAd(); failNext = failNextLoad = false; }
    }
}
