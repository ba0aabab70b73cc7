/*
 * Routes the end events of the Unity Ads and Google ads helpers to one pending callback per ad
 * kind. Initialize must run first: it starts both helpers with the fixed IDs and subscribes to
 * their finished, skipped and failed events. Each Play call stores its callback in a static slot
 * and then starts the ad. A second call of the same kind before the first ends replaces the
 * earlier callback. The three slots are the only state, shared by every caller.
 */
using System;
using GoogleMobileAds.Api;
using Util.Unity;

namespace IxvaTra
{
    /// <summary>
    /// One front for the two ad helpers: videos through Unity Ads, the banner and the interstitial
    /// through Google. Each Play* runs its action once, when that ad ends (finished, skipped or
    /// failed); the banner's runs when the banner finishes.
    /// </summary>
    public static class AdsManager
    {
        const string UnityGameId          = "unity-ads-game-id";
        const string GoogleAppId          = "google-ads-app-id";
        const string GoogleBannerId       = "google-ads-banner-id";
        const string GoogleInterstitialId = "google-ads-interstitial-id";

        const string LongVideoPlacement   = "rewardedVideo";
        const string ShortVideoPlacement  = "video";

        static Action OnBannerEnd;
        static Action OnVideoEnd;
        static Action OnInterstitialEnd;

        public static void Initialize()
        {
            UnityAdsHelper.InitAds(UnityGameId);
            GoogleAdsHelper.Init(GoogleAppId, GoogleBannerId, GoogleInterstitialId);

            // The event's AdsType is ignored, so an end from either placement runs whichever video
            // callback is pending.
            foreach (var listener in new[] { UnityAdsHelper.OnFinished, UnityAdsHelper.OnSkipped, UnityAdsHelper.OnFailed })
            {
                listener.AddListener((AdsType type) => Run(ref OnVideoEnd));
            }

            // Banner finishes go to the banner slot; any other type, Unknow included, ends the
            // interstitial.
            GoogleAdsHelper.OnFinished.AddListener((AdsType type) =>
            {
                if (type == AdsType.Banner) { Run(ref OnBannerEnd); }
                else { Run(ref OnInterstitialEnd); }
            });
            // A skipped or failed banner runs nothing, so its callback stays pending until the
            // next PlayBanner overwrites it.
            foreach (var listener in new[] { GoogleAdsHelper.OnSkipped, GoogleAdsHelper.OnFailed })
            {
                listener.AddListener((AdsType type) =>
                {
                    if (type == AdsType.Interstitial) { Run(ref OnInterstitialEnd); }
                });
            }
        }

        public static void Close()
        {
            GoogleAdsHelper.HideBanner();
            GoogleAdsHelper.HideInterstitial();
        }

        public static void PlayBanner(BannerPosition position, Action onEnd)
        {
            OnBannerEnd = onEnd;
            // Converts by member name, so Bottom becomes AdPosition.Bottom; a BannerPosition with
            // no AdPosition of the same name would make Enum.Parse throw.
            GoogleAdsHelper.ShowBanner((AdPosition)Enum.Parse(typeof(AdPosition), position.ToString()));
        }

        /// <summary>
        /// Hides only; the pending banner callback is neither run nor cleared.
        /// </summary>
        public static void StopBanner()
        {
            GoogleAdsHelper.HideBanner();
        }

        public static bool LongVideoHasReady()
        {
            return UnityAdsHelper.IsReady(LongVideoPlacement);
        }

        public static void PlayLongVideo(Action onEnd)
        {
            OnVideoEnd = onEnd;
            UnityAdsHelper.ShowAds(LongVideoPlacement);
        }

        public static bool ShortVideoHasReady()
        {
            return UnityAdsHelper.IsReady(ShortVideoPlacement);
        }

        public static void PlayShortVideo(Action onEnd)
        {
            OnVideoEnd = onEnd;
            UnityAdsHelper.ShowAds(ShortVideoPlacement);
        }

        public static bool InterstitialHasReady()
        {
            return GoogleAdsHelper.InterstitialIsReady();
        }

        public static void PlayInterstitial(Action onEnd)
        {
            OnInterstitialEnd = onEnd;
            GoogleAdsHelper.ShowInterstitial();
        }

        /// <summary>
        /// Clears the action before it runs, so it runs once.
        /// </summary>
        static void Run(ref Action onEnd)
        {
            // Because the slot is cleared before the call, a callback that starts another ad of
            // the same kind keeps that ad's new callback.
            Action action = onEnd;
            onEnd = null;

            if (action != null)
            {
                action();
            }
        }
    }
}
