/*
 * Checks what survives a restart of the scripted game. Each test changes state, waits half a
 * second so the periodic save runs, calls game.Restart and compares the loaded state with values
 * captured before. The first test covers money, mana, hero level, achievements, the sound setting,
 * used coupons, staff, channels, shows, gear and residences. The others cover the money ceiling
 * and that starting money is given only when no save exists. Achievements supplies every
 * achievement type so progress can be compared as ordered arrays.
 */
using System;
using System.Linq;
using Xunit;

public class SaveTests
{
    [Fact]
    public void QuitAndStartAgainRestoresTheGame()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSStoryDetailPanel/skipButton");
            // Exactly one subscriber's worth of taps, so the subscriber count reads 1 after the
            // restart.
            game.Run("tap " + YSGameManager.Instance.m_tapCountForGetSubscriber);
            // Two presses of L take the hero to level 2, which pays 3 a tap after the restart.
            game.Run("key L");
            game.Run("key L");
            YSPlayerData.LevelUpSpaceship();
            // The coupon is redeemed here so the restart can show it is still marked as used.
            YSCouponPanel.Instance.Open();
            game.Run("type YSCouponPanel/couponInputField WELCOME10");
            game.Run("click YSCouponPanel/okButton");
            game.Run("click YSDialogPanel/okButton");
            YSPlayerData.RewardAchievement(AchievementTypes.TotalSubscriberCount);
            game.Run("click YSMainMenuPanel/HeroButton");
            game.Run("click YSHeroMenuPanel/fxToggleButton");
            game.Run("wait 0.5"); // saved every half second
            long money = YSPlayerData.m_money;
            int mana = YSPlayerData.m_mana;
            // Progress and next reward level for every achievement, in enum order, captured for
            // comparison after the restart.
            long[] achieved = Achievements().Select(YSPlayerData.CurrentAchievedValue).ToArray();
            int[] levels = Achievements().Select(YSPlayerData.NextAchievementRewardLevel).ToArray();

            // Each captured value is checked against a fixed number where one is known and against
            // the reloaded player data.
            game.Restart();
            Assert.Equal(110, money);
            Assert.Equal(money, (long)YSPlayerData.m_money);
            Assert.Equal(10 + 5, mana);
            Assert.Equal(mana, (int)YSPlayerData.m_mana);
            Assert.Equal("1", game.Text("YSMainMenuPanel/totalSubscriberCountText"));
            Assert.Equal(2, YSPlayerData.m_heroLevel);
            Assert.Equal(3, YSHero.Instance.GetMoneyPerTap());
            Assert.Equal(1, YSPlayerData.m_fanMeetingLevel);
            Assert.Equal(achieved, Achievements().Select(YSPlayerData.CurrentAchievedValue));
            Assert.Equal(levels, Achievements().Select(YSPlayerData.NextAchievementRewardLevel));
            Assert.Equal(0, YSSoundManager.Instance.BGMVolumeLevel);
            YSCouponPanel.Instance.Open();
            game.Run("type YSCouponPanel/couponInputField WELCOME10");
            game.Run("click YSCouponPanel/okButton");
            // The same code after the restart gets the already-used message, so used coupons are
            // part of the save.
            Assert.Equal("이미 사용한 쿠폰입니다.", game.Text("YSDialogPanel/contentText"));

            // The bonus money pays for every purchase below.
            game.Run("click YSMainMenuPanel/TestBonusButton");
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            YSPlayerData.LevelUpSupporter(SupporterTypes.Supporter00);
            YSPlayerData.BuyTeacher(TeacherTypes.Teacher01);
            YSPlayerData.LevelUpTeacher(TeacherTypes.Teacher01);
            YSPlayerData.BuyChannel(ChannelTypes.Channel02);
            YSPlayerData.BuyStaffShow(StaffShowTypes.StaffShow03);
            YSPlayerData.BuyGear(GearTypes.Gear04);
            YSPlayerData.BuyResidence(StudioTypes.Studio05);
            game.Run("click YSMainMenuPanel/StudioButton");
            // With Studio05 owned, this click equips Studio00, and the restart must keep that
            // choice and its sprite.
            game.Run("click YSStudioMenuPanel/contentTransform/StudioMenuItem(Clone)#1/buyButton"); // equips it
            game.Run("wait 0.5");
            // Compared exactly after the restart, so the purchase time must round-trip through the
            // save to the tick.
            DateTime channelBought = YSPlayerData.GetChannelBoughtTime(ChannelTypes.Channel02);

            game.Restart();
            Assert.Equal(1, YSPlayerData.GetSupporterLevel(SupporterTypes.Supporter00));
            Assert.Equal(1, YSPlayerData.GetTeacherLevel(TeacherTypes.Teacher01));
            Assert.Equal(channelBought, YSPlayerData.GetChannelBoughtTime(ChannelTypes.Channel02));
            Assert.True(YSPlayerData.IsStaffShowBought(StaffShowTypes.StaffShow03));
            Assert.True(YSPlayerData.IsGearBought(GearTypes.Gear04));
            Assert.True(YSPlayerData.IsResidenceBought(StudioTypes.Studio05));
            Assert.Equal(StudioTypes.Studio00, YSPlayerData.m_equippedResidenceType);
            Assert.Same(YSStudioManager.Instance.m_spriteList[0], YSStudioManager.Instance.m_spriteRenderer.sprite);
            // Owned supporters, teachers and buildings are shown in the room once the save is
            // loaded.
            Assert.True(game.IsShown("YSMainSceneManager/supporterList[0]"));
            Assert.True(game.IsShown("YSMainSceneManager/teacherList[1]"));
            Assert.True(game.IsShown("YSMainSceneManager/buildingList[2]"));

            // Selling returns the teacher to level -1, the not-owned value, and after the save and
            // restart its room object is hidden.
            YSPlayerData.SellTeacher(TeacherTypes.Teacher01);
            game.Run("wait 0.5");
            game.Restart();
            Assert.Equal(-1, YSPlayerData.GetTeacherLevel(TeacherTypes.Teacher01));
            Assert.False(game.IsShown("YSMainSceneManager/teacherList[1]"));
        }
    }

    [Fact]
    public void MoneyPastTheLongLimitIsPinnedAtMaxMoney()
    {
        using (TestGame game = new TestGame())
        {
            // Nine 1e18 bonuses plus the starting 100 make 9e18 + 100, which the assertion equates
            // with MaxMoney + 100: money may sit above MaxMoney without being pinned.
            for (int i = 0; i < 9; i++)
            {
                game.Run("click YSMainMenuPanel/TestBonusButton"); // 1e18 each
            }
            Assert.Equal(YSPlayerData.MaxMoney + 100, (long)YSPlayerData.m_money); // above MaxMoney, still kept
            // A tenth bonus would reach 1e19 + 100, beyond long.MaxValue (about 9.22e18), and
            // money becomes MaxMoney.
            game.Run("click YSMainMenuPanel/TestBonusButton"); // past long.MaxValue
            Assert.Equal(YSPlayerData.MaxMoney, (long)YSPlayerData.m_money);
            // Subtracting 1 from the pinned value still leaves MaxMoney.
            YSPlayerData.AddMoney(-1);
            Assert.Equal(YSPlayerData.MaxMoney, (long)YSPlayerData.m_money);

            game.Run("wait 0.5");
            game.Restart();
            Assert.Equal(YSPlayerData.MaxMoney, (long)YSPlayerData.m_money);
        }
    }

    [Fact]
    public void TheInitialMoneyIsGivenOnlyWithoutASave()
    {
        using (TestGame game = new TestGame())
        {
            // Without a story skip, this level-up leaves money at 0, and the restart must not give
            // the starting money again because a save now exists.
            game.Run("click YSMainMenuPanel/HeroButton");
            game.Run("click YSHeroMenuPanel/levelUpButton");
            game.Run("wait 0.5");
            Assert.Equal(0, (long)YSPlayerData.m_money);
            game.Restart();
            Assert.Equal(0, (long)YSPlayerData.m_money);
        }
    }

    private static AchievementTypes[] Achievements()
    {
        // Every AchievementTypes value sorted by underlying value, giving the same order for the
        // before and after arrays.
        return (AchievementTypes[])Enum.GetValues(typeof(AchievementTypes));
    }
}
