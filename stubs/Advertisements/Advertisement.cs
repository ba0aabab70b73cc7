// Stand-in for Unity Ads (UnityEngine.Advertisements): supported; after Initialize every
// placement is ready, and Show reports Finished on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static string version { get { return "stand-in"; } }

        public static bool isSupported { get { return true; } }

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return IsReady("default");
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !AdsStandIn.NotReady;
        }

        public static void Show(ShowOptions showOptions)
        {
            Show("default", showOptions);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: showing " + placementId);
            isShowing = true;
            Host.Later(Time.time, () =>
            {
                isShowing = false;
                showOptions.resultCallback?.Invoke(ShowResult.Finished);
            });
        }
    }

    /// <summary>
    /// The one switch of the ad stand-ins, set only by tests (STANDIN_ADS_NOT_READY=1 in the
    /// environment): no ad of either network is then ready.
    /// </summary>
    public static class AdsStandIn
    {
        public static bool NotReady = Environment.GetEnvironmentVariable("STANDIN_ADS_NOT_READY") == "1";
    }
}
