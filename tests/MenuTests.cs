/*
 * Tests the main menu's mana items, achievements, the fan meeting menu and the stock, skill and
 * friend menus. Most tests start from MenuPlay.Start with the intro skipped and set player data
 * directly. They then click paths and compare mana, money and menu texts. Money checks go through
 * MenuPlay.Pays, which allows for income earned during the click's frame. The fan meeting tests
 * use OwnEighthCards to choose which of the five card 08s are owned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Path prefixes completed with an index and a closing part. For example, Item + "0]" is the
    /// first item button and Ach + "10/rewardButton" is the tenth achievement row's button.
    /// </summary>
    const string Item = "YSMainMenuPanel/itemButtonList[";
    const string Ach = "YSAchievementMenuPanel/contentTransform/AchievementMenuItem(Clone)#";
    const string Fan = "YSFanMeetingMenuPanel/";

    /// <summary>
    /// Sets mana after the intro is skipped, then runs 0.1 s of game time before returning.
    /// </summary>
    static TestGame StartWithMana(int mana)
    {
        TestGame game = MenuPlay.Start();
        YSPlayerData.m_mana = mana;
        game.Run("wait 0.1");
        return game;
    }

    [Fact]
    public void TapItemCostsManaMultipliesTapsAndItsLockDrainsToTheEnd()
    {
        using (TestGame game = StartWithMana(100))
        {
            // Item 00 costs its mana price. While it is active a tap shows +10, compared with +1
            // after it ends.
            YSItemInfo info = YSItemDataManager.GetItemInfo(ItemTypes.Item00);
            game.Run("click " + Item + "0]");
            Assert.Equal(100 - info.m_price, (int)YSPlayerData.m_mana);
            game.Run("tap");
            Assert.Equal("+10", game.Text("YSMainMenuPanel/earningWhenTapText"));
            // Halfway through the effect the button is disabled and its lock filter has drained to
            // just under half. The lower bound leaves room for frame time.
            game.Run("wait " + info.m_effectTime / 2);
            Assert.False(MenuPlay.On(Item + "0]"));
            Image lockFill = Game.Find("YSMainMenuPanel/itemButtonLockFilterList[0]").GetComponent<Image>();
            Assert.InRange(lockFill.fillAmount, 0.45f, 0.5f);
            // Once the full effect time has passed, taps earn +1 again and the button is usable.
            game.Run("wait " + info.m_effectTime / 2);
            game.Run("tap");
            Assert.Equal("+1", game.Text("YSMainMenuPanel/earningWhenTapText"));
            Assert.True(MenuPlay.On(Item + "0]"));
        }
    }

    [Fact]
    public void PerSecondItemsAreRefusedWithoutIncome()
    {
        // Items 1 and 3 are refused while per-second income is zero: mana stays at 100 and item 1
        // gets no remaining time.
        using (TestGame game = StartWithMana(100))
        {
            game.Run("click " + Item + "1]");
            game.Run("click " + Item + "3]");
            Assert.Equal(100, (int)YSPlayerData.m_mana);
            Assert.True(YSMainSceneManager.Instance.RemainItemTimeList[1] <= 0f);

            // Buying a supporter gives income, so item 1 is then accepted. One second later the
            // per-second text shows ten times the income.
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            long income = YSMainSceneManager.Instance.GetTotalEarningPerSec();
            game.Run("click " + Item + "1]");
            Assert.Equal(100 - YSItemDataManager.GetItemInfo(ItemTypes.Item01).m_price, (int)YSPlayerData.m_mana);
            game.Run("wait 1");
            Assert.Equal(income * 10 + "/초", game.Text("YSMainMenuPanel/baseEarningPerSecText"));
        }
    }

    [Fact]
    public void AutoTapItemTapsByItselfAtItsRate()
    {
        using (TestGame game = StartWithMana(10))
        {
            YSItemInfo info = YSItemDataManager.GetItemInfo(ItemTypes.Item04);
            // Over 2 s the auto-tap item should tap 2 × its rate times. The range allows one tap
            // more or fewer.
            game.Run("click " + Item + "4]");
            long money = YSPlayerData.m_money;
            game.Run("wait 2");
            // One money a tap at creator level 1, no income.
            Assert.InRange(YSPlayerData.m_money - money, 2 * info.m_effectRate - 1, 2 * info.m_effectRate + 1);
        }
    }

    [Fact]
    public void SubscriberAchievementPaysManaAndMovesToTheNextGoal()
    {
        using (TestGame game = MenuPlay.Start())
        {
            // Tapping the taps-per-subscriber count times the first goal gives exactly that goal.
            // For example, with 10 taps per subscriber and a goal of 5, that is 50 taps.
            List<YSAchievementLevelInfo> levels = YSAchievementDataManager.GetAchievmentInfo(AchievementTypes.TotalSubscriberCount).LevelInfoList;
            game.Run("click YSMainMenuPanel/AchievementButton");
            Assert.Equal("0/" + levels[0].GoalValue, game.Text(Ach + "1/targetValueText"));
            game.Run("tap " + YSGameManager.Instance.m_tapCountForGetSubscriber * levels[0].GoalValue);
            game.Run("click " + Ach + "1/rewardButton");
            // Mana starts at 0 here, so after the reward it equals the first level's reward. The
            // row then shows the next goal, with the count so far carried over as progress.
            Assert.Equal(levels[0].RewardValue, (int)YSPlayerData.m_mana);
            Assert.Equal("medalRewardedSprite", Game.Find(Ach + "1/medalIconList[0]").GetComponent<Image>().sprite.name);
            Assert.Equal("구독자 " + levels[1].GoalValue + "명 모으기", game.Text(Ach + "1/titleText"));
            Assert.Equal(levels[0].GoalValue + "/" + levels[1].GoalValue, game.Text(Ach + "1/targetValueText"));
        }
    }

    [Fact]
    public void AchievementKeepsTheLargestOrAddsAndIsDoneWhenEveryLevelIsPaid()
    {
        using (TestGame game = MenuPlay.Start())
        {
            // HeroLevel keeps the largest reported value, so 60 beats 20. Once switched to
            // Accumulate, a further 20 adds up to 80.
            YSPlayerData.CheckAchievement(AchievementTypes.HeroLevel, 60);
            YSPlayerData.CheckAchievement(AchievementTypes.HeroLevel, 20);
            Assert.Equal(60, YSPlayerData.CurrentAchievedValue(AchievementTypes.HeroLevel));
            YSAchievementDataManager.GetAchievmentInfo(AchievementTypes.HeroLevel).CheckType = AchievementCheckTypes.Accumulate;
            YSPlayerData.CheckAchievement(AchievementTypes.HeroLevel, 20);
            Assert.Equal(80, YSPlayerData.CurrentAchievedValue(AchievementTypes.HeroLevel));

            List<YSAchievementLevelInfo> levels = YSAchievementDataManager.GetAchievmentInfo(AchievementTypes.CollectStudio).LevelInfoList;
            // Reporting the last goal completes all levels at once, and each click pays one level.
            // After levels.Count clicks, mana holds the sum of the rewards, the row reads as done
            // and its button is disabled.
            YSPlayerData.CheckAchievement(AchievementTypes.CollectStudio, (long)levels.Last().GoalValue);
            game.Run("click YSMainMenuPanel/AchievementButton");
            foreach (YSAchievementLevelInfo level in levels)
            {
                game.Run("click " + Ach + "10/rewardButton");
            }
            Assert.Equal(levels.Sum(level => level.RewardValue), (int)YSPlayerData.m_mana);
            Assert.True(YSPlayerData.IsAllRewardedAchievement(AchievementTypes.CollectStudio));
            Assert.Equal("완료", game.Text(Ach + "10/rewardText"));
            Assert.False(MenuPlay.On(Ach + "10/rewardButton"));
        }
    }

    /// <summary>
    /// Removes the card first, so it ends owned or not owned whatever it was before; an owned card
    /// gets the current time.
    /// </summary>
    static void Own<T>(Dictionary<T, DateTime> cards, T card, bool owned)
    {
        cards.Remove(card);
        if (owned)
        {
            cards[card] = DateTime.Now;
        }
    }

    /// <summary>
    /// Owns card 08 of the five kinds but the one numbered missing (none when 5).
    /// </summary>
    static void OwnEighthCards(int missing)
    {
        // Supporters and teachers are owned through a level entry set at 0, rather than a bought
        // time.
        YSPlayerData.m_supporterLevelDict.Remove(SupporterTypes.Supporter08);
        YSPlayerData.m_teacherLevelDict.Remove(TeacherTypes.Teacher08);
        if (missing != 0) YSPlayerData.m_supporterLevelDict[SupporterTypes.Supporter08] = 0;
        if (missing != 1) YSPlayerData.m_teacherLevelDict[TeacherTypes.Teacher08] = 0;
        Own(YSPlayerData.m_channelBoughtDict, ChannelTypes.Channel08, missing != 2);
        Own(YSPlayerData.m_staffShowBoughtDict, StaffShowTypes.StaffShow08, missing != 3);
        Own(YSPlayerData.m_gearBoughtDict, GearTypes.Gear08, missing != 4);
    }

    [Fact]
    public void FanMeetingIsClosedUntilEveryEighthCardIsOwned()
    {
        using (TestGame game = MenuPlay.Start())
        {
            // The test bonus gives money, so a disabled level-up button here comes from the
            // missing card rather than the price.
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/SpaceshipButton");
            // Each pass leaves out one kind, so the title lacks a level and the button stays off.
            // Lv.0 appears only once all five are owned.
            for (int missing = 0; missing < 5; missing++)
            {
                OwnEighthCards(missing);
                game.Run("wait 0.1");
                Assert.Equal("팬 미팅", game.Text(Fan + "powerText"));
                Assert.False(MenuPlay.On(Fan + "levelUpButton"));
            }
            OwnEighthCards(5);
            game.Run("wait 0.1");
            Assert.Equal("팬 미팅 Lv.0", game.Text(Fan + "powerText"));
            Assert.True(MenuPlay.On(Fan + "levelUpButton"));
        }
    }

    [Fact]
    public void FanMeetingPriceGrowsHalfEachLevelAndUnlockedButtonsOpenStories()
    {
        using (TestGame game = MenuPlay.Start())
        {
            OwnEighthCards(5);
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/SpaceshipButton");
            // The first level-up costs the base price and opens the FanMeeting00_Get story. The
            // second costs half again, for example 1000 then 1500, and shows no story.
            long price = YSFanMeetingDataManager.m_baseLevelUpPrice;
            Assert.Equal("가격 : " + YSGlobal.GetMoneyString(price), game.Text(Fan + "priceText"));
            MenuPlay.Pays(game, Fan + "levelUpButton", price);
            MenuPlay.Story(game, StoryCodes.FanMeeting00_Get, "팬 미팅");
            game.Run("click YSStoryDetailPanel/skipButton");
            MenuPlay.Pays(game, Fan + "levelUpButton", price * 3 / 2);
            Assert.False(game.IsShown("YSStoryDetailPanel"));
            Assert.Equal("팬 미팅 Lv.2", game.Text(Fan + "powerText"));
            // The ratio between consecutive prices stays 1.5, up to rounding.
            Assert.InRange(YSFanMeetingDataManager.GetLevelUpPrice(10) / (double)YSFanMeetingDataManager.GetLevelUpPrice(9), 1.4999, 1.5001);

            // Button 1 is still locked at level 2, while button 0 replays the first fan meeting
            // story.
            Assert.False(MenuPlay.On(Fan + "buttonList[1]"));
            game.Run("click " + Fan + "buttonList[0]");
            MenuPlay.Story(game, StoryCodes.FanMeeting00_Get, "팬 미팅");
        }
    }

    [Fact]
    public void StockSkillAndFriendMenusOpenAndSkillsAreBoughtWithMoney()
    {
        using (TestGame game = MenuPlay.Start())
        {
            const string Skill = "YSSkillMenuPanel/contentTransform/SkillMenuItem(Clone)#1/";
            game.Run("click YSMainMenuPanel/StockButton");
            Assert.True(game.IsShown("YSStockMenuPanel"));
            game.Run("click YSMainMenuPanel/FriendButton");
            // The friend menu lists four upgrades whose titles come from FriendUpgrade00 to
            // FriendUpgrade03.
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(YSLocalizationManager.GetText("FriendUpgrade.FriendUpgrade0" + i + ".Title"), game.Text("YSFriendMenuPanel/contentTransform/FriendMenuItem(Clone)#" + (i + 1) + "/titleText"));
            }

            YSSkillInfo info = YSHeroDataManager.GetHeroPassiveInfo(SkillTypes.Skill00);
            game.Run("click YSMainMenuPanel/SkillButton");
            // Without money, unlock takes nothing and the skill stays locked. After the bonus it
            // costs the unlock price. The first upgrade then costs the level 0 price and raises
            // the skill to Lv.2.
            MenuPlay.Pays(game, Skill + "unlockButton", 0);
            Assert.False(YSPlayerData.IsSkillUnlocked(SkillTypes.Skill00));
            game.Run("click YSMainMenuPanel/TestBonusButton");
            MenuPlay.Pays(game, Skill + "unlockButton", info.m_unlockPrice);
            Assert.Equal("Lv.1", game.Text(Skill + "levelText"));
            MenuPlay.Pays(game, Skill + "upgradeButton", info.GetNextLevelUpPrice(0));
            Assert.Equal("Lv.2", game.Text(Skill + "levelText"));
        }
    }

    [Fact]
    public void TestBonusButtonGivesALargeSum()
    {
        using (TestGame game = MenuPlay.Start())
        {
            // A negative price is a gain: money must rise by 10^18, plus at most one frame's
            // income.
            MenuPlay.Pays(game, "YSMainMenuPanel/TestBonusButton", -1000000000000000000);
        }
    }
}
