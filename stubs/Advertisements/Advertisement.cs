// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready and "plays" at once,
// reporting Finished, unless a test has set the result of the next ad with SetNextResultForTest.
// As with a real ad, the result comes after the call that showed it has returned: on the next frame.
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

        private static AdPlayer s_player;

        /// <summary>True while an ad plays: from Show until its result has been reported.</summary>
        public static bool isShowing { get { return s_player; } }

        public static bool IsReady() { return !isShowing; }
        public static bool IsReady(string placementId) { return !isShowing; }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = s_nextResult ?? ShowResult.Finished;
            s_nextResult = null;
            Console.WriteLine("[Ads] ad " + (placementId ?? "(default)") + " played: " + result);
            s_player = new GameObject("UnityAdsPlayer").AddComponent<AdPlayer>();
            s_player.m_result = result;
            s_player.m_callback = showOptions != null ? showOptions.resultCallback : null;
        }

        /// <summary>The playing ad: reports its result on its first frame, then is gone.</summary>
        private class AdPlayer : MonoBehaviour
        {
            internal ShowResult m_result;
            internal Action<ShowResult> m_callback;

            private void Update()
            {
                Destroy(gameObject);
                if (m_callback != null)
                    m_callback(m_result);
            }
        }

        /// <summary>Test only: the next ad shown reports this result; the ones after it finish again.</summary>
        public static void SetNextResultForTest(ShowResult result) { s_nextResult = result; }
    }
}
