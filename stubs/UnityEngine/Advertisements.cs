// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no network and no video.
// An ad is always ready, and Show ends at once with the result held here: Finished, the video played to its end,
// unless the engine's part or a test sets Skipped or Failed.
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
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("ad " + placementId + " shown: " + result);
            showOptions.resultCallback?.Invoke(result);
        }
    }
}
