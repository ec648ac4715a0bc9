// Stand-in for the ad service: an ad is always ready, showing one prints its placement, and the
// viewer's result comes back at once: Finished, unless a test has set NextResult. No ad is shown.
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
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("[ad] " + placementId);
            options.resultCallback(NextResult);
        }
    }
}
