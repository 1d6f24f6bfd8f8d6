/*
 * Checks how the game uses outside services by running the scripted game and reading two things:
 * the dialogs and mana it leaves, and the lines the services write to the console. The services
 * covered are video ads, offerwall points, sign-in and leaderboards, saved games, banner and
 * analytics. Capture swaps Console.Out around an action and returns what was written; other test
 * classes reuse it. StartGame returns a game past the intro story for the caller to dispose.
 * DialogReward reads the mana number back out of the reward dialog by matching the dialog against
 * its localized template.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServiceTests
{
    /// <summary>What the stand-ins print while the action runs.</summary>
    public static string Capture(Action action)
    {
        // Console.Out is process-wide, so the old writer is kept and put back in the finally
        // block. If the action throws, the writer is still restored, the exception propagates and
        // nothing is returned.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static TestGame StartGame()
    {
        // The caller owns the returned game and must dispose it, as each test does with using.
        TestGame game = new TestGame();
        game.Run("click YSStoryDetailPanel/skipButton");
        return game;
    }

    /// <summary>The mana the open ad reward dialog tells of.</summary>
    static int DialogReward(TestGame game)
    {
        // Splitting the template at {0} gives the text before and after the number, and the number
        // is what lies between. For a template "Got {0} mana" and the text "Got 6 mana", the
        // prefix is 4 characters and the suffix 5, leaving "6". The template is expected to hold a
        // single {0}.
        string[] parts = YSLocalizationManager.GetText("Dialog.AdRewared.Content").Split("{0}");
        string text = game.Text("YSDialogPanel/contentText");
        return int.Parse(text.Substring(parts[0].Length, text.Length - parts[0].Length - parts[1].Length));
    }

    [Fact]
    public void AdRewardIsGrantedOnOkAndTripledByWatchingAgain()
    {
        using (TestGame game = StartGame())
        {
            // The reward dialog opens with the mana shown but not yet added; closing it with
            // cancel grants it.
            game.Run("click YSMainMenuPanel/adButton");
            int first = DialogReward(game);
            Assert.Contains(first, new[] { 2, 4, 6, 8, 10 });
            Assert.Equal(0, (int)YSPlayerData.m_mana);
            game.Run("click YSDialogPanel/cancelButton");
            Assert.Equal(first, (int)YSPlayerData.m_mana);

            game.Run("click YSMainMenuPanel/adButton");
            int second = DialogReward(game);
            // Watching a second ad from the dialog triples the offer and grants the tripled amount
            // at once, for first + 3 x second in total; an offer of 4 becomes 12.
            game.Run("click YSDialogPanel/doubleButton");
            Assert.Equal(3 * second, DialogReward(game));
            Assert.Equal(first + 3 * second, (int)YSPlayerData.m_mana);
        }
    }

    [Fact]
    public void UnfinishedAdGrantsNothingNewAndEndsTheDoubleWithTheFirstReward()
    {
        using (TestGame game = StartGame())
        {
            // A skipped ad shows no reward dialog and grants nothing.
            Advertisement.SetNextResultForTest(ShowResult.Skipped);
            game.Run("click YSMainMenuPanel/adButton");
            game.Run("wait 0.1");
            Assert.False(game.IsShown("YSDialogPanel"));
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            game.Run("click YSMainMenuPanel/adButton");
            int reward = DialogReward(game);
            // When the second ad fails, the double ends by granting the first reward unchanged.
            Advertisement.SetNextResultForTest(ShowResult.Failed);
            game.Run("click YSDialogPanel/doubleButton");
            Assert.Equal(reward, (int)YSPlayerData.m_mana);

            game.Run("wait 0.1");
            game.Run("click YSMainMenuPanel/adButton");
            int next = DialogReward(game);
            Advertisement.Show("rewardedVideo", null); // another ad plays, so none is ready
            // With no ad ready, the double grants only the offered amount, so the total is reward
            // + next.
            game.Run("click YSDialogPanel/doubleButton");
            Assert.Equal(reward + next, (int)YSPlayerData.m_mana);
        }
    }

    [Fact]
    public void OfferwallPointsAreSpentForManaWithADialog()
    {
        using (TestGame game = StartGame())
        {
            game.Run("click YSMainMenuPanel/ShopButton");
            // Seven points are added before the wall opens. Opening only writes a log line; the
            // points become mana when the game comes back from pause.
            Nas.Plugin.AddUserPointForTest(7);
            string wall = Capture(() => game.Run("click YSItemMenuPanel/contentTransform/OffwallItem(Clone)/useButton"));
            Assert.Contains("[NAS] offerwall opens", wall);
            game.Run("pause");
            game.Run("resume");

            Assert.Equal(7, (int)YSPlayerData.m_mana);
            Assert.Equal(YSLocalizationManager.GetText("Dialog.OffwallRewared.Title"), game.Text("YSDialogPanel/titleText"));
            Assert.Equal(string.Format(YSLocalizationManager.GetText("Dialog.OffwallRewared.Content"), 7), game.Text("YSDialogPanel/contentText"));
        }
    }

    [Fact]
    public void OfferwallErrorsGiveTheErrorDialog()
    {
        using (TestGame game = StartGame())
        {
            string error = YSLocalizationManager.GetText("Dialog.OffwallRewared.Error");
            // Calling the point-use callback directly with 3 gives the error dialog and no mana.
            YSOffwallManager.Instance.NASReward_UsePoint(3);
            Assert.Equal(error, game.Text("YSDialogPanel/contentText"));
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            game.Run("click YSDialogPanel/okButton");
            // The handler object's point-error callback, here with 500, leads to the same
            // localized error text.
            GameObject.Find("YSOffwallHandler").GetComponent<YSOffwallHandler>().OnUserPointError(500);
            Assert.Equal(error, game.Text("YSDialogPanel/contentText"));
        }
    }

    [Fact]
    public void BadgeButtonSignsInFirstThenReportsSubscribersAndShowsTheBoard()
    {
        using (TestGame game = StartGame())
        {
            // A fresh board id, so the only entry read back is this player's.
            string board = "board-" + Guid.NewGuid().ToString("N");
            SceneBuilder.SetField(YSSocialManager.Instance, "m_googlePlayLeaderboardId", board);
            // Signed out first, so the first badge click has to sign in.
            YSSocialManager.Instance.Logout();
            // Three subscribers' worth of taps, which later shows as the score 3.
            game.Run("tap " + YSGameManager.Instance.m_tapCountForGetSubscriber * 3);

            string signIn = Capture(() => game.Run("click YSMainMenuPanel/BadgeButton"));
            Assert.True(YSSocialManager.Instance.IsLoggedIn);
            // The signing-in click does not show the leaderboard; only the second click logs the
            // board, with the player ranked first at 3.
            Assert.DoesNotContain("leaderboard", signIn);

            string shown = Capture(() => game.Run("click YSMainMenuPanel/BadgeButton"));
            Assert.Contains("leaderboard " + board + ":", shown);
            Assert.Contains("1. " + YSSocialManager.Instance.GetUserName() + " 3", shown);
        }
    }

    [Fact]
    public void BannerAndAnalyticsGoThroughTheirStandIns()
    {
        // Starting and disposing a game is enough to log the banner request, the screen view and
        // the start event.
        string start = Capture(() => new TestGame().Dispose());
        Assert.Contains("[AdMob] banner defaultBanner", start);
        Assert.Contains("[GA] screen: Main", start);
        Assert.Contains("[GA] event: Main / Start", start);
    }

    /// <summary>
    /// Minimal saved-game metadata with settable properties, so SaveGame can be given a chosen
    /// filename.
    /// </summary>
    class SaveSlot : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public string Description { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        public DateTime LastModifiedTimestamp { get; set; }
    }

    [Fact]
    public void SocialManagerAnswersForTheSignedInPlayerOnly()
    {
        using (TestGame game = StartGame())
        {
            YSSocialManager social = YSSocialManager.Instance;
            string board = "board-" + Guid.NewGuid().ToString("N");
            SceneBuilder.SetField(social, "m_googlePlayLeaderboardId", board);
            string token = null;
            // Signed out, every query answers empty: an empty token; empty name, id and image URL;
            // a null image. Progress is not recorded either, since the only score later is 42 and
            // not 5.
            social.Logout();
            social.GetIdToken(t => token = t);
            Assert.Equal("", token);
            Assert.Equal("", social.GetUserName() + social.GetUserId() + social.GetUserProfileImageUrl());
            Assert.Null(social.GetUserProfileImage());
            social.ReportProgress(5);

            social.Login();
            social.GetIdToken(t => token = t);
            Assert.NotEmpty(token);
            Assert.NotEmpty(social.GetUserId());
            Assert.Equal(social.GetUserName().ToLowerInvariant() + "@localhost", social.GetUserEmail());
            IUserProfile[] users = null;
            // The unknown id "someone" is dropped, so exactly one profile, the player's, comes
            // back.
            social.GetUsers(new[] { social.GetUserId(), "someone" }, u => users = u);
            Assert.Equal(social.GetUserName(), Assert.Single(users).userName);

            // Reporting 42 then 7 keeps the best, so the board holds a single score of 42.
            social.ReportProgress(42);
            social.ReportProgress(7);
            LeaderboardScoreData scores = null;
            social.GetScore(social.LeaderboardId, LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, s => scores = s);
            Assert.Equal(42, Assert.Single(scores.Scores).value);

            // A fresh file name, so the written and listed lines can only come from this save.
            string file = "slot-" + Guid.NewGuid().ToString("N");
            string saved = Capture(() =>
            {
                // Saves the serialized player data under that name with three minutes played, then
                // opens the selection UI, which lists the slot.
                social.SaveGame(new SaveSlot { Filename = file }, YSPlayerData.Serialize(), TimeSpan.FromMinutes(3));
                social.ShowSelectUI();
            });
            Assert.Contains("saved game " + file + " written", saved);
            Assert.Contains(file + " - Saved game at", saved);
        }
    }
}
