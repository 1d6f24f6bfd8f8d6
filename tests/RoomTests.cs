/*
 * Drives the scripted game through tapping, passive earnings, time-away pay and the back key in
 * the main room. Each test builds a fresh TestGame inside a using block and usually skips the
 * intro story first. It then mixes text commands sent through game.Run (clicks by object path,
 * taps, keys, waits, pause and resume) with direct calls on the player data and managers. Results
 * are read back from shown text, gauge fill amounts, sprites, player money and saved prefs. The
 * time-away cases back-date the saved PauseTime before resuming.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Buy button on the first supporter row; the (Clone)#1 suffix picks the first of the repeated
    /// rows. Replacing "Supporter" with "Teacher" rewrites both the panel and the row name, giving
    /// YSTeacherMenuPanel/contentTransform/TeacherMenuItem(Clone)#1/buyButton, so one constant
    /// serves all three staff menus.
    /// </summary>
    private const string FirstBuyButton = "YSSupporterMenuPanel/contentTransform/SupporterMenuItem(Clone)#1/buyButton";

    [Fact]
    public void TapsEarnMoneyAndEveryNthTapASubscriber()
    {
        using (TestGame game = new TestGame())
        {
            // A fresh leaderboard id per run, so the score read at the end can only come from this
            // test.
            string board = Guid.NewGuid().ToString();
            SceneBuilder.SetField(YSSocialManager.Instance, "m_googlePlayLeaderboardId", board);
            game.Run("click YSStoryDetailPanel/skipButton");
            game.Run("click YSMainMenuPanel/BadgeButton"); // signs in when signed out
            // Stops one tap short of a subscriber: if 10 taps make a subscriber, 9 taps leave the
            // gauge at 0.9, checked to three decimals, with no badge yet.
            int taps = YSGameManager.Instance.m_tapCountForGetSubscriber;
            game.Run("tap " + (taps - 1));
            Assert.Equal((taps - 1f) / taps, YSMainMenuPanel.Instance.m_subscriberGaugeBar.fillAmount, 3);
            Assert.False(game.IsShown("YSMainMenuPanel/badgeImage"));

            // Space counts as the last tap and turns the full gauge into the first subscriber.
            // Money reaches the starting 100 plus one per tap, and the gauge restarts at 0. The
            // first badge threshold is 1, so the first badge sprite appears.
            game.Run("key Space");
            Assert.Equal(100 + taps, (long)YSPlayerData.m_money); // 1 a tap at level 0
            Assert.Equal("+1", game.Text("YSMainMenuPanel/earningWhenTapText"));
            Assert.Equal("1", game.Text("YSMainMenuPanel/totalSubscriberCountText"));
            Assert.Equal(0f, YSMainMenuPanel.Instance.m_subscriberGaugeBar.fillAmount);
            Assert.Equal(1, SceneBuilder.SubscriberCountForBadges[0]);
            Assert.Same(YSMainMenuPanel.Instance.m_badgeSpriteList[0], YSMainMenuPanel.Instance.m_badgeImage.sprite);
            Assert.True(game.IsShown("YSMainMenuPanel/badgeImage"));
            Assert.Equal(1, YSPlayerData.CurrentAchievedValue(AchievementTypes.TotalSubscriberCount));
            long score = 0;
            // The callback must set score before the next assertion, so the leaderboard has to
            // answer before LoadScores returns. A score of 1 shows the subscriber count reached
            // the signed-in board.
            PlayGamesPlatform.Instance.LoadScores(board, LeaderboardStart.TopScores, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, d => score = d.PlayerScore.value);
            Assert.Equal(1, score);
        }
    }

    [Fact]
    public void TapPaysPerTapTimesTheBonusRatesTimesTheRunningTapItems()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSStoryDetailPanel/skipButton");
            for (int i = 0; i < 20; i++)
            {
                game.Run("key L"); // level 20: 20+19+...+1 = 210 a tap
            }
            YSPlayerData.BuyChannel(ChannelTypes.Channel00);
            YSPlayerData.BuyStaffShow(StaffShowTypes.StaffShow00);
            // Mana for exactly items 0 and 2, so a zero balance after the two clicks proves both
            // were bought.
            YSPlayerData.AddMana(YSItemDataManager.GetItemInfo(ItemTypes.Item00).m_price + YSItemDataManager.GetItemInfo(ItemTypes.Item02).m_price);
            game.Run("wait 0.1");
            game.Run("click YSMainMenuPanel/itemButtonList[0]");
            game.Run("click YSMainMenuPanel/itemButtonList[2]");
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            long before = YSPlayerData.m_money;
            game.Run("tap");
            // Bonus rates multiply; the x10 and x100 items add up to x110.
            float rate = (1f + YSChannelDataManager.GetChannelInfo(ChannelTypes.Channel00).m_additionalTapBonusRate) * (1f + YSStaffShowDataManager.GetStaffShowInfo(StaffShowTypes.StaffShow00).m_additionalTapBonusRate);
            // The per-tap amount is truncated to long before the x110 item multiplier: if the
            // combined rate were 1.5, 210 x 1.5 = 315 and the tap would pay 34650.
            Assert.Equal((long)(210 * rate) * 110, YSPlayerData.m_money - before);
        }
    }

    [Fact]
    public void SupportersTeachersAndStudiosPayEveryHalfSecondAndItIsSaved()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSStoryDetailPanel/skipButton");
            // The bonus money pays for the three purchases that follow.
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/SupporterButton");
            game.Run("click " + FirstBuyButton);
            game.Run("click YSStoryDetailPanel/okButton");
            game.Run("click YSMainMenuPanel/TeacherButton");
            game.Run("click " + FirstBuyButton.Replace("Supporter", "Teacher"));
            game.Run("click YSStoryDetailPanel/okButton");
            game.Run("click YSMainMenuPanel/StudioButton");
            game.Run("click " + FirstBuyButton.Replace("Supporter", "Studio"));
            // Expected income with each newly bought: the supporter's base earning, the teacher's
            // level-0 earning and the studio's earning, summed.
            long perSec = YSSupporterDataManager.GetSupporterInfo(SupporterTypes.Supporter00).m_baseEarning
                + YSTeacherDataManager.GetTeacherInfo(TeacherTypes.Teacher00).GetEarningPerSec(0)
                + YSStudioDataManager.GetStudioInfo(StudioTypes.Studio00).GetEarningPerSec();
            game.Run("wait 0.5");
            Assert.Equal(perSec + "/초", game.Text("YSMainMenuPanel/baseEarningPerSecText"));

            long before = YSPlayerData.m_money;
            // One second spans two half-second payouts and gains 2 x perSec; with perSec 5 that is
            // 10.
            game.Run("wait 1");
            Assert.Equal(2 * perSec, YSPlayerData.m_money - before);

            // Mana for exactly item 1, which multiplies passive income by 10 while it runs: 2 x
            // perSec x 10, or 100 when perSec is 5.
            YSPlayerData.AddMana(YSItemDataManager.GetItemInfo(ItemTypes.Item01).m_price);
            game.Run("wait 0.1");
            game.Run("click YSMainMenuPanel/itemButtonList[1]");
            before = YSPlayerData.m_money;
            game.Run("wait 1");
            Assert.Equal(2 * perSec * 10, YSPlayerData.m_money - before);

            long money = YSPlayerData.m_money;
            EngineHost.Reset(game.PrefsFolder); // gone without quitting: what was saved on the way
            // The reloaded value must equal the in-memory money, so the latest payout has already
            // been written to prefs.
            Assert.Equal(money, ObscuredPrefs.GetLong("Money"));
        }
    }

    [Fact]
    public void ResumingAfterAMinutePaysTheTimeAwayWithADialog()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSStoryDetailPanel/skipButton");
            game.Run("click YSMainMenuPanel/SupporterButton");
            game.Run("click " + FirstBuyButton);
            game.Run("click YSStoryDetailPanel/okButton");
            game.Run("click YSSupporterMenuPanel/CloseButton");
            // Read after the supporter is bought and its menu closed, so this is the rate the time
            // away is paid at.
            long perSec = YSMainSceneManager.Instance.GetTotalEarningPerSec();
            game.Run("pause");
            // Written after pausing, so the resume sees a pause that began 60 seconds ago, and the
            // dialog reports 60 x perSec.
            ObscuredPrefs.SetLong("PauseTime", DateTime.Now.AddSeconds(-60).Ticks);
            long before = YSPlayerData.m_money;
            game.Run("resume");
            Assert.Equal("스탭들이 " + (60 * perSec) + "를 벌어놓았습니다", game.Text("YSDialogPanel/contentText"));
            Assert.InRange(YSPlayerData.m_money - before, 60 * perSec, 61 * perSec); // and maybe a half-second tick
        }
    }

    /// <summary>
    /// Each row gives the stored supporter level, the seconds away and whether the away dialog must
    /// show. Pay is perSec times the seconds away, with Math.Min capping it at 3 x 3600 = 10800
    /// seconds: 4 hours (14400) pays 10800.
    /// </summary>
    [Theory]
    [InlineData(0, 45, false)] // 90: not more than 100
    [InlineData(2, 25, false)] // 150, but not more than 30 s away
    [InlineData(0, 4 * 3600, true)] // paid for 3 hours only
    public void IdleIncomeIsCappedAtThreeHoursAndTheDialogNeedsMoreThan30sAnd100(int supporterLevel, int secondsAway, bool dialog)
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSStoryDetailPanel/skipButton");
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            for (int i = 0; i < supporterLevel; i++)
            {
                YSPlayerData.LevelUpSupporter(SupporterTypes.Supporter00);
            }
            long perSec = YSMainSceneManager.Instance.GetTotalEarningPerSec();
            EngineHost.Pause();
            ObscuredPrefs.SetLong("PauseTime", DateTime.Now.AddSeconds(-secondsAway).Ticks);
            long before = YSPlayerData.m_money;
            EngineHost.Resume();
            Assert.Equal(perSec * Math.Min(secondsAway, 3 * 3600), YSPlayerData.m_money - before);
            Assert.Equal(dialog, game.IsShown("YSDialogPanel"));
        }
    }

    [Fact]
    public void StartingAgainHoursLaterPaysAtMostThreeHours()
    {
        using (TestGame game = new TestGame())
        {
            // No story skip here; the half-second wait lets the periodic save run before the quit.
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            game.Run("wait 0.5");
            long perSec = YSMainSceneManager.Instance.GetTotalEarningPerSec();
            Game.Quit();
            // Reload the saved prefs and take the saved money as the base, then back-date
            // PauseTime four hours so the restart sees a long absence.
            EngineHost.Reset(game.PrefsFolder);
            long saved = ObscuredPrefs.GetLong("Money");
            ObscuredPrefs.SetLong("PauseTime", DateTime.Now.AddHours(-4).Ticks);
            game.Restart();
            // At least exactly three hours of income; the extra 10 seconds of perSec allow for
            // payout ticks during the restart.
            Assert.InRange(YSPlayerData.m_money - saved, perSec * 3 * 3600, perSec * (3 * 3600 + 10));
        }
    }

    [Fact]
    public void BackClosesTheTopPopupThenAsksToQuit()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSMainMenuPanel/HeroButton"); // over the intro story
            // B closes only the top popup: the hero menu goes and the story under it stays.
            game.Run("key B");
            Assert.False(game.IsShown("YSHeroMenuPanel"));
            Assert.True(game.IsShown("YSStoryDetailPanel"));
            game.Run("key Escape");
            Assert.False(game.IsShown("YSStoryDetailPanel"));
            // With no popup left, B does nothing, while Escape next opens the quit dialog.
            game.Run("key B");
            Assert.False(game.IsShown("YSDialogPanel"));

            game.Run("key Escape");
            Assert.Equal(YSLocalizationManager.GetText("Dialog.Quit.Content"), game.Text("YSDialogPanel/contentText"));
            // Cancel closes the quit dialog without requesting a quit; confirming the reopened
            // dialog sets QuitRequested.
            game.Run("click YSDialogPanel/cancelButton");
            Assert.False(game.IsShown("YSDialogPanel"));
            Assert.False(EngineHost.QuitRequested);
            game.Run("key Escape");
            game.Run("click YSDialogPanel/confirmButton");
            Assert.True(EngineHost.QuitRequested);
        }
    }
}
