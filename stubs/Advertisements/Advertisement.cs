// Stand-in for the Unity Ads service: no ad is fetched or shown. A placement is ready while no ad
// shows; Show starts one, and Close, the viewer's part, ends it with a result for its callback.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isShowing;
        public static string shownPlacement;
        static ShowOptions shownOptions;

        public static bool IsReady(string placementId) => !isShowing;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId);
            (isShowing, shownPlacement, shownOptions) = (true, placementId, options);
        }

        public static void Close(ShowResult result)
        {
            isShowing = false;
            shownOptions.resultCallback?.Invoke(result);
        }
    }
}
