// Stand-in for Unity Ads, UnityEngine.Advertisements (engine not served here): no ad is ever ready; Show reports
// ShowResult.Failed to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// No ad is ever ready here; Show only logs and reports Failed to the callback, where Unity Ads
    /// would show an ad.
    /// </summary>
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get { return false; } }
        public static bool isShowing { get { return false; } }

        public static bool IsReady() { return false; }
        public static bool IsReady(string placementId) { return false; }

        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show(" + placementId + "): no ad service here");
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Failed);
        }
    }
}
