// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready and "plays" at once,
// reporting Finished, unless a test has set the result of the next ad with SetNextResultForTest.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static ShowResult? s_nextResult;

        /// <summary>True while an ad plays, i.e. while its result callback runs.</summary>
        public static bool isShowing { get; private set; }

        public static bool IsReady() { return !isShowing; }
        public static bool IsReady(string placementId) { return !isShowing; }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = s_nextResult ?? ShowResult.Finished;
            s_nextResult = null;
            Console.WriteLine("[Ads] ad " + (placementId ?? "(default)") + " played: " + result);
            isShowing = true;
            try
            {
                if (showOptions != null && showOptions.resultCallback != null)
                    showOptions.resultCallback(result);
            }
            finally
            {
                isShowing = false;
            }
        }

        /// <summary>Test only: the next ad shown reports this result; the ones after it finish again.</summary>
        public static void SetNextResultForTest(ShowResult result) { s_nextResult = result; }
    }
}
