// Stand-in for the Google Play Games plugin (namespace GooglePlayGames): the platform Social uses
// once activated. The local player signs in at once; each leaderboard keeps each player's best
// score in memory and is printed when shown; saved games are kept in memory (PlayGamesSavedGameClient).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform s_instance;

        private readonly PlayGamesLocalUser m_localUser = new PlayGamesLocalUser();
        private readonly Dictionary<string, Dictionary<string, PlayGamesScore>> m_boards = new Dictionary<string, Dictionary<string, PlayGamesScore>>();
        private readonly PlayGamesSavedGameClient m_savedGame;

        private PlayGamesPlatform() { m_savedGame = new PlayGamesSavedGameClient(m_localUser); }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new PlayGamesPlatform();
                return s_instance;
            }
        }

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return m_localUser; } }

        public ISavedGameClient SavedGame { get { return m_savedGame; } }

        public void GetIdToken(Action<string> callback)
        {
            // The token is built only from the local id and is not a Google-issued ID token; when
            // signed out it is empty.
            string token = m_localUser.authenticated
                ? "local." + Convert.ToBase64String(Encoding.UTF8.GetBytes(m_localUser.id))
                : string.Empty;
            if (callback != null)
                callback(token);
        }

        public void SignOut()
        {
            if (m_localUser.authenticated)
                Console.WriteLine("[Play Games] " + m_localUser.userName + " signed out");
            m_localUser.SignOut();
        }

        /// <summary>Keeps the score if it is the player's best on the board.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = m_localUser.authenticated && !string.IsNullOrEmpty(board);
            if (ok)
            {
                Dictionary<string, PlayGamesScore> scores;
                if (!m_boards.TryGetValue(board, out scores))
                    m_boards[board] = scores = new Dictionary<string, PlayGamesScore>();
                PlayGamesScore best;
                // Scores stay in this process, nothing reaches a server, and a higher value always
                // replaces the stored one, even where a real board is set so that lower is better.
                if (!scores.TryGetValue(m_localUser.id, out best) || score > best.value)
                    scores[m_localUser.id] = new PlayGamesScore(board, m_localUser.id, score, 0, DateTime.Now);
            }
            if (callback != null)
                callback(ok);
        }

        public void ShowLeaderboardUI()
        {
            // Writes the boards to the console instead of opening the Play Games leaderboard
            // screen.
            if (!CheckSignedIn())
                return;
            if (m_boards.Count == 0)
                Console.WriteLine("[Play Games] leaderboards: (none)");
            foreach (string board in m_boards.Keys.OrderBy(k => k, StringComparer.Ordinal))
                PrintBoard(board);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (CheckSignedIn())
                PrintBoard(leaderboardId);
        }

        /// <summary>Loads a page of the board's scores, best first. Only the local player plays
        /// here, so the collection and time span select the same scores.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            PlayGamesScore[] ranked = m_localUser.authenticated ? Ranked(leaderboardId) : new PlayGamesScore[0];
            PlayGamesScore player = ranked.FirstOrDefault(s => s.userID == m_localUser.id);
            int first = 0;
            if (start == LeaderboardStart.PlayerCentered && player != null)
                first = Math.Max(0, player.rank - 1 - rowCount / 2);
            LeaderboardScoreData data = new LeaderboardScoreData(leaderboardId, m_localUser.authenticated, ranked.Length,
                ranked.Skip(first).Take(Math.Max(0, rowCount)).ToArray<IScore>(), player);
            if (callback != null)
                callback(data);
        }

        /// <summary>Answers the profiles of the ids that are known: here only the local player.</summary>
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            List<IUserProfile> found = new List<IUserProfile>();
            // Only the local player can be found, since no profiles are fetched from the service.
            if (m_localUser.authenticated && userIDs != null)
                foreach (string id in userIDs)
                    if (id == m_localUser.id)
                        found.Add(new PlayGamesUserProfile(m_localUser.userName, m_localUser.id, m_localUser.AvatarURL));
            if (callback != null)
                callback(found.ToArray());
        }

        private bool CheckSignedIn()
        {
            if (!m_localUser.authenticated)
                Console.WriteLine("[Play Games] not signed in: the leaderboard is not shown");
            return m_localUser.authenticated;
        }

        private PlayGamesScore[] Ranked(string board)
        {
            Dictionary<string, PlayGamesScore> scores;
            if (board == null || !m_boards.TryGetValue(board, out scores))
                return new PlayGamesScore[0];
            PlayGamesScore[] ranked = scores.Values.OrderByDescending(s => s.value).ThenBy(s => s.date).ToArray();
            for (int i = 0; i < ranked.Length; i++)
                ranked[i] = new PlayGamesScore(ranked[i].leaderboardID, ranked[i].userID, ranked[i].value, i + 1, ranked[i].date);
            return ranked;
        }

        private void PrintBoard(string board)
        {
            PlayGamesScore[] ranked = Ranked(board);
            Console.WriteLine("[Play Games] leaderboard " + board + ":" + (ranked.Length == 0 ? " (no scores)" : string.Empty));
            foreach (PlayGamesScore s in ranked)
                Console.WriteLine("  " + s.rank + ". " + (s.userID == m_localUser.id ? m_localUser.userName : s.userID) + " " + s.value);
        }
    }

    public class PlayGamesUserProfile : IUserProfile
    {
        public string userName { get; protected set; }
        public string id { get; protected set; }
        public string AvatarURL { get; protected set; }

        /// <summary>No avatar art is loaded here.</summary>
        public Texture2D image { get { return null; } }

        internal PlayGamesUserProfile(string userName, string id, string avatarUrl)
        {
            this.userName = userName;
            this.id = id;
            AvatarURL = avatarUrl;
        }
    }

    /// <summary>The player on this machine: signing in always succeeds.</summary>
    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        public bool authenticated { get; private set; }

        /// <summary>
        /// The address is made up from the user name rather than taken from the player's Google
        /// account.
        /// </summary>
        public string Email { get { return authenticated ? userName.ToLowerInvariant() + "@localhost" : string.Empty; } }

        internal PlayGamesLocalUser() : base(string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// Signing in always succeeds with no sign-in screen and passes true, taking the operating
        /// system's user name and the device id; the real plugin can fail and then passes false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            if (!authenticated)
            {
                authenticated = true;
                userName = Environment.UserName;
                id = "local_" + SystemInfo.deviceUniqueIdentifier;
                Console.WriteLine("[Play Games] signed in as " + userName);
            }
            if (callback != null)
                callback(true);
        }

        internal void SignOut()
        {
            authenticated = false;
            userName = id = string.Empty;
        }
    }

    public class PlayGamesScore : IScore
    {
        public string leaderboardID { get; private set; }
        public string userID { get; private set; }
        public long value { get; private set; }
        public int rank { get; private set; }
        public DateTime date { get; private set; }

        internal PlayGamesScore(string leaderboardId, string userId, long value, int rank, DateTime date)
        {
            leaderboardID = leaderboardId;
            userID = userId;
            this.value = value;
            this.rank = rank;
            this.date = date;
        }
    }
}
