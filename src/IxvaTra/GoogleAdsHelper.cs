/*
 * Wraps the Google Mobile Ads banner and interstitial behind static methods, with all state held
 * in static fields. Init must run first: it creates the listeners, stores the unit ids,
 * initializes the SDK and queues the first interstitial load. A banner is built and requested by
 * ShowBanner(AdPosition) and shows itself once loaded; ShowBanner(Vector2) only records a pixel
 * position for that next build. Interstitials load after a one-second timer, are shown on request,
 * and are replaced and reloaded each time one closes. Load failures and closes are reported
 * through OnFailed and OnFinished, tagged with the ad type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using Util.Unity;

namespace IxvaTra
{
    public class GoogleAdsHelper
    {
        /// <summary>
        /// Created only in Init, so the null checks in the ad handlers cover events that arrive
        /// before Init.
        /// </summary>
        public static Listener<AdsType> OnFinished  {get; private set;}
        public static Listener<AdsType> OnSkipped   {get; private set;}
        public static Listener<AdsType> OnFailed    {get; private set;}

        static BannerView _BannerView;
        static InterstitialAd _Interstitial;
        static string AppId;
        static string BannerId;
        static string InterstitialID;
        static AdPosition BannerPos;
        static Vector2 BannerUserDefinePos;//用户自定义的横幅广告位置，负值为空

        private static bool HasReceiveBanner;  //是否已加载横幅广告
        /// <summary>
        /// The only place AppId is set; the SDK is initialized before any interstitial load is
        /// scheduled.
        /// </summary>
        public static void Init(string appId, string bannerId, string interstitialID)
        {
            OnFinished = new Listener<AdsType>();
            OnSkipped = new Listener<AdsType>();
            OnFailed = new Listener<AdsType>();
            AppId = appId;
            BannerId = bannerId;
            InterstitialID = interstitialID;
            // (-1, -1) marks "no custom position", so LoadBanner falls back to BannerPos until
            // ShowBanner(Vector2) stores real coordinates.
            BannerUserDefinePos = new Vector2(-1, -1);

            MobileAds.Initialize(AppId);
            DelayToLoadInterstitial();
        }
        /// <summary>
        /// Nothing is loaded here; the position takes effect at the next ShowBanner(AdPosition),
        /// which calls LoadBanner.
        /// </summary>
        public static void ShowBanner(Vector2 position)
        {
            BannerUserDefinePos = position;
        }
        public static bool BannerIsReady() 
        {
            return HasReceiveBanner;
        }
        static void LoadBanner()
        {
            // Both coordinates must be non-negative to use the custom position; the casts
            // truncate, e.g. (12.7, 40.2) becomes (12, 40). (-1, -1) or (5, -1) uses BannerPos.
            if (BannerUserDefinePos.x >= 0 && BannerUserDefinePos.y >= 0)
                _BannerView = new BannerView(BannerId, AdSize.Banner, (int)BannerUserDefinePos.x, (int)BannerUserDefinePos.y);
            else
                _BannerView = new BannerView(BannerId, AdSize.Banner, BannerPos);

            // The banner becomes visible only after it loads, and BannerIsReady turns true at the
            // same moment.
            _BannerView.OnAdLoaded += (sender, args) => {
                Debug.Log("Banner, HandleAdLoaded");
                HasReceiveBanner = true;
                _BannerView.Show();
            };
            _BannerView.OnAdFailedToLoad += (sender, args) => {
                Debug.Log("Banner, HandleFailedToReceiveAd, message: " + args.Message); 
                if (OnFailed != null) {
                    OnFailed.Invoke(AdsType.Banner);                 
                }
            };
            _BannerView.OnAdOpening += (sender, args) => {
                Debug.Log("Banner, HandleAdOpened");
            };
            // Closing clears the loaded flag and reports the banner as finished.
            _BannerView.OnAdClosed += (sender, args) => {
                Debug.Log("Banner, HandleAdClosed");
                HasReceiveBanner = false;

                if (OnFinished != null) {
                    OnFinished.Invoke(AdsType.Banner);
                }
            };
            _BannerView.OnAdLeavingApplication += (sender, args) => {
                Debug.Log("Banner, HandleAdLeavingApplication");
            };

            AdRequest request = new AdRequest.Builder().Build();
            _BannerView.LoadAd(request);

        }
        /// <summary>
        /// The position is stored before the old banner is destroyed, because LoadBanner reads
        /// BannerPos when it builds the new view.
        /// </summary>
        public static void ShowBanner(AdPosition position)
        {
            BannerPos = position;
            // A banner already there is destroyed before the new one replaces it.
            HideBanner();
            HasReceiveBanner = false;
            LoadBanner();
        }
        public static void HideBanner()
        {
            if (_BannerView != null) {
                _BannerView.Destroy();
                _BannerView = null;
                HasReceiveBanner = false;
            }
        }
        /// <summary>
        /// Returns (0, 0) when no banner exists; the size comes from the view even before it has
        /// loaded.
        /// </summary>
        public static Vector2 GetBannerSize()
        {
            if (_BannerView == null)
                return Vector2.zero;
            
            return new Vector2(_BannerView.GetWidthInPixels(), _BannerView.GetHeightInPixels());
        }
        /// <summary>
        /// With no interstitial object this does nothing and logs nothing; with an unloaded one it
        /// only logs.
        /// </summary>
        public static void ShowInterstitial()
        {
            if (_Interstitial != null)
            {
                if (InterstitialIsReady())
                {
                    _Interstitial.Show();
                }
                else
                {
                    Debug.Log("Google Interstitial is not ready!");
                }
            }
        }
        public static void HideInterstitial()
        {
            if (_Interstitial != null)
            {
                _Interstitial.Destroy();
                _Interstitial = null;
            }
        }
        public static bool InterstitialIsReady()
        {
            // The null test comes first, so IsLoaded is called only on an existing ad.
            return _Interstitial != null && _Interstitial.IsLoaded();
        }
        public static void ShowVideo()
        {
        }
        public static void HideVideo()
        {
        }
        /// <summary>
        /// Builds a new ad object and attaches its handlers; the caller sends the load request.
        /// </summary>
        static void InitInterstitial(string interstitialID)
        { 
            InterstitialID = interstitialID;
            _Interstitial = new InterstitialAd(InterstitialID);

            _Interstitial.OnAdLoaded += (sender, args) => {
                Debug.Log("Interstitial, HandleAdLoaded");
            };
            _Interstitial.OnAdFailedToLoad += (sender, args) => {
                Debug.Log("Interstitial, HandleFailedToReceiveAd, message: " + args.Message); 
                if (OnFailed != null) {
                    OnFailed.Invoke(AdsType.Interstitial);                 
                }
            };
            _Interstitial.OnAdOpening += (sender, args) => {
                Debug.Log("Interstitial, HandleAdOpened");
            };
            _Interstitial.OnAdClosed += (sender, args) => {
                Debug.Log("Interstitial, HandleAdClosed");

                if (OnFinished != null) {
                    OnFinished.Invoke(AdsType.Interstitial);
                }

                // An interstitial is shown once per load, so the next load is queued here to have
                // one ready for the following ShowInterstitial.
                DelayToLoadInterstitial();
            };
            _Interstitial.OnAdLeavingApplication += (sender, args) => {
                Debug.Log("Interstitial, HandleAdLeavingApplication");
            };
        }
        /// <summary>
        /// The fixed timer id keeps a second call from scheduling another load while one is
        /// pending. Removing the timer after the load lets later calls schedule again.
        /// </summary>
        static void DelayToLoadInterstitial()
        {
            string timerId = "Timer_GoogleAds_Interstitial";
            if (!UnityTimerManager.Contains(timerId))
            {
                Debug.Log("Check this!");
                UnityTimerManager.Get(timerId).Wait(1f, ()=> {
                    Debug.Log("Load Interstitial!");
                    LoadInterstitial();
                    UnityTimerManager.Remove(timerId);
                });  
            }
        }
        /// <summary>
        /// No request is sent while an ad is already loaded. A null ad, after HideInterstitial, is
        /// rebuilt with its handlers first.
        /// </summary>
        static void LoadInterstitial()
        {
            // Right after Init the ad is still null, so the first load takes the else branch.
            if (_Interstitial != null) 
            {
                if (!InterstitialIsReady()) {
                    // A shown interstitial can't load again, so a fresh one takes its place.
                    HideInterstitial();
                    InitInterstitial(InterstitialID);
                    AdRequest request = new AdRequest.Builder().Build();
                    _Interstitial.LoadAd(request);
                }
            }
            else 
            {
                InitInterstitial(InterstitialID);
                AdRequest request = new AdRequest.Builder().Build();
                _Interstitial.LoadAd(request);

                Debug.LogError("_Interstitial == null!");
            }
        }
    }
}
