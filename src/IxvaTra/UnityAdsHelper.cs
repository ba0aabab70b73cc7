/*
 * Static wrapper around Unity Ads. InitAds must come first: it creates the three result listeners
 * and starts the SDK. ShowAds then plays an ad if one is ready and none is on screen, and the SDK
 * reports the outcome to HandleShowResult, which raises the matching listener. A null or empty
 * placement id means the default placement throughout.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Util.Unity;

namespace IxvaTra
{
    public sealed class UnityAdsHelper
    {
        public static string GameId { get; set; }

        private static bool HasInit { get; set; }

        private static string CurrentPlacementId { get; set; }

        /// <summary>
        /// These stay null until InitAds runs, which is why HandleShowResult checks them before
        /// invoking.
        /// </summary>
        public static Listener<AdsType> OnFinished { get; private set; }

        public static Listener<AdsType> OnSkipped { get; private set; }

        public static Listener<AdsType> OnFailed { get; private set; }

        public static bool IsReady(string placementId = null)
        {
            // An empty string counts as no placement, so the SDK's default placement is checked.
            return !string.IsNullOrEmpty(placementId) ? Advertisement.IsReady(placementId) : Advertisement.IsReady();
        }

        public static void ShowAds(string placementId = null)
        {
            if (IsReady(placementId))
            {
                // Keeps a second ad from starting while one is on screen; the request is only
                // logged and dropped.
                if (!Advertisement.isShowing)
                {
                    CurrentPlacementId = placementId;

                    ShowOptions showOptions = new ShowOptions
                    {
                        resultCallback = HandleShowResult
                    };

                    if (!string.IsNullOrEmpty(placementId))
                    {
                        Advertisement.Show(placementId, showOptions);
                    }
                    else
                    {
                        Advertisement.Show(showOptions);
                    }
                }
                else
                {
                    Debug.Log("Another Ads is showing.");
                }
            }
            else
            {
                Debug.Log(placementId + " is not ready.");
            }
        }

        public static void InitAds(string gameId = null)
        {
            // Listeners are created only on the first call, so subscribers added earlier survive
            // repeated InitAds calls.
            if (!HasInit)
            {
                OnFinished = new Listener<AdsType>();
                OnSkipped = new Listener<AdsType>();
                OnFailed = new Listener<AdsType>();

                HasInit = true;
            }

            Debug.Log(string.Format("Unity Ads info. Ver: {0}, gameId: {1}", Advertisement.version, gameId));

            // GameId is overwritten on every call, even when the SDK is already initialized and
            // Initialize is not called again.
            GameId = gameId;

            if (!Advertisement.isInitialized)
            {
                if (Advertisement.isSupported)
                {
                    Debug.Log(string.Format("Initialize Unity Ads. "));
                    // The second argument turns test mode off.
                    Advertisement.Initialize(GameId, false);
                }
                else
                {
                    Debug.LogError("Unity Ads does not support!");
                }
            }
            else
            {
                Debug.Log(string.Format("Unity Ads has initialized! "));
            }
        }

        private static void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    if (OnFinished != null)
                    {
                        // Every outcome passes AdsType.Unknow, so listeners cannot tell ad types
                        // apart from the argument.
                        OnFinished.Invoke(AdsType.Unknow);
                    }
                    break;
                case UnityEngine.Advertisements.ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    if (OnSkipped != null)
                    {
                        OnSkipped.Invoke(AdsType.Unknow);
                    }
                    break;
                case UnityEngine.Advertisements.ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    if (OnFailed != null)
                    {
                        OnFailed.Invoke(AdsType.Unknow);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
