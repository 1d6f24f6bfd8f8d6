// Stand-in for Unity's social API (UnityEngine.SocialPlatforms and the static UnityEngine.Social):
// Social forwards to the active platform, which PlayGamesPlatform.Activate sets.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string userID { get; }
        int rank { get; }
        DateTime date { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>The platform the calls go to; none until one is activated.</summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return ActivePlatform.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { ActivePlatform.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { ActivePlatform.ShowLeaderboardUI(); }
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { ActivePlatform.LoadUsers(userIDs, callback); }

        private static ISocialPlatform ActivePlatform
        {
            get
            {
                // With no platform activated, every Social call throws here, unlike Unity, whose
                // Social.Active falls back to a built-in default platform when none has been set.
                if (Active == null)
                    throw new InvalidOperationException("No social platform is active (call PlayGamesPlatform.Activate first).");
                return Active;
            }
        }
    }
}
