// Stand-in for the Google Play Games plugin's basic API types (GooglePlayGames.BasicApi) that
// LoadScores takes and answers.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public, Social }
    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

    /// <summary>A page of a leaderboard's scores, best first, and the local player's own score.</summary>
    public class LeaderboardScoreData
    {
        public string Id { get; private set; }
        public bool Valid { get; private set; }
        public ulong ApproximateCount { get; private set; }
        public IScore[] Scores { get; private set; }
        public IScore PlayerScore { get; private set; }

        public LeaderboardScoreData(string id, bool valid, long count, IScore[] scores, IScore playerScore)
        {
            Id = id;
            Valid = valid;
            ApproximateCount = (ulong)count;
            Scores = scores;
            PlayerScore = playerScore;
        }
    }
}
