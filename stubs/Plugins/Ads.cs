// Stand-in for the ad networks: Unity Ads (UnityEngine.Advertisements, legacy API) and Google Mobile Ads
// (GoogleMobileAds.Api, pre-v5 plugin). There is no ad network here: the stand-in reports a rewarded video as ready
// and, when shown, as watched to the end, through the callbacks the game registers, printing "[ads] ..." lines.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("[ads] Unity Ads initialized (game " + gameId + ")");
        }

        public static bool IsReady()
        {
            return IsReady("video");
        }

        public static bool IsReady(string placementId)
        {
            // Ignores placementId and reports ready once Initialize has run. Real Unity Ads waits
            // until that placement's ad has downloaded.
            return initialized && !isShowing;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady(placementId))
            {
                Debug.Log("[ads] Unity Ads: " + placementId + " is not ready");
                if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
                return;
            }
            isShowing = true;
            Debug.Log("[ads] Unity Ads: showing " + placementId + ", watched to the end");
            isShowing = false;
            // Reports Finished at once, inside Show. Real Unity Ads reports Finished, Skipped or
            // Failed after the player closes the ad.
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("[ads] Google Mobile Ads initialized (app " + appId + ")");
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            // Loads at once and never raises OnAdFailedToLoad. The real plugin loads over the
            // network and can fail.
            loaded = true;
            Debug.Log("[ads] rewarded video loaded (" + adUnitId + ")");
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("[ads] no rewarded video loaded");
                return;
            }
            loaded = false;
            Debug.Log("[ads] rewarded video shown, watched to the end");
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }
}
