/*
 * Tests the hero menu: buying levels, per-tap income and price growth, the bonus summaries fed by
 * owned supporters, staff shows and channels, and a sound toggle that persists across restarts.
 * Each test drives the game through clicks and key presses. It then compares menu texts with
 * values built from the same formulas and data managers.
 */
using System;
using Xunit;

public class CreatorTests
{
    [Fact]
    public void LevelUpCostsThePriceAndShowsTheStoryAtTheStoryLevels()
    {
        using (TestGame game = new TestGame())
        {
            // A fresh game starts with the intro story open, and skipping it uncovers the main
            // menu buttons.
            game.Run("click YSStoryDetailPanel/skipButton");
            game.Run("click YSMainMenuPanel/HeroButton");
            long price = YSHero.Instance.m_basePrice;
            Assert.Equal(100, price); // all the initial money
            Assert.Equal("가격 : " + string.Format("{0:0,0}", price), game.Text("YSHeroMenuPanel/heroLevelUpPriceText"));
            // Going from level 0 to 1 costs the base price and leaves no money. The button
            // therefore turns uninteractable, the HeroLevel achievement records 1, and no story
            // shows at level 1.
            game.Run("click YSHeroMenuPanel/levelUpButton");
            Assert.Equal(0, (long)YSPlayerData.m_money);
            Assert.Equal("유튜버 파워 Lv.1", game.Text("YSHeroMenuPanel/heroPowerText"));
            Assert.False(YSHeroMenuPanel.Instance.m_levelUpButton.IsInteractable());
            Assert.Equal(1, YSPlayerData.CurrentAchievedValue(AchievementTypes.HeroLevel));
            Assert.False(game.IsShown("YSStoryDetailPanel"));

            game.Run("key L"); // held for a frame: one level, free
            Assert.Equal(2, YSPlayerData.m_heroLevel);
            Assert.Equal(0, (long)YSPlayerData.m_money);
            // At level 2, per-tap income is 1 + 2 = 3.
            Assert.Equal("탭당 수입 : 3 => 3", game.Text("YSHeroMenuPanel/moneyPerTapText"));

            // The test bonus adds enough money for every level-up up to the first story level. The
            // story panel must stay hidden until that level is reached.
            game.Run("click YSMainMenuPanel/TestBonusButton");
            int storyLevel = SceneBuilder.HeroStoryShowLevels[0];
            while (YSPlayerData.m_heroLevel < storyLevel)
            {
                Assert.False(game.IsShown("YSStoryDetailPanel"));
                game.Run("click YSHeroMenuPanel/levelUpButton");
            }
            Assert.Equal(StoryCodes.HeroLevelUp00, YSStoryDetailPanel.Instance.m_storyCode);
            Assert.True(game.IsShown("YSStoryDetailPanel"));
        }
    }

    /// <summary>
    /// Presses L once per level from a new game. Per-tap income is 1 + 2 + ... + level, with level
    /// 0 showing 1. The price is the base price times 1.05 to the power of the level. For level 4:
    /// 1+2+3+4 = 10 per tap, and 100 × 1.21550625 = 121.55 gives 121.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(4, 10)]
    [InlineData(50, 1275)]
    public void PerTapSumsOneToTheLevelAndThePriceGrowsFivePercentALevel(int level, long perTap)
    {
        using (TestGame game = new TestGame())
        {
            for (int i = 0; i < level; i++)
            {
                game.Run("key L");
            }
            game.Run("click YSMainMenuPanel/HeroButton");
            // The cast truncates toward zero, matching the menu's price. At 50 levels, 100 ×
            // 1.05^50 ≈ 1146.7 is shown as 1,146.
            long price = (long)(YSHero.Instance.m_basePrice * Math.Pow(1.05, level));
            Assert.Equal("가격 : " + string.Format("{0:0,0}", price), game.Text("YSHeroMenuPanel/heroLevelUpPriceText"));
            Assert.Equal("탭당 수입 : " + YSGlobal.GetMoneyString(perTap) + " => " + YSGlobal.GetMoneyString(perTap), game.Text("YSHeroMenuPanel/moneyPerTapText"));
        }
    }

    [Fact]
    public void BonusSummariesCountSupportersFromTheBreakLevelStaffShowsAndChannels()
    {
        using (TestGame game = new TestGame())
        {
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            YSPlayerData.BuyStaffShow(StaffShowTypes.StaffShow00);
            YSPlayerData.BuyChannel(ChannelTypes.Channel00);
            // The loop runs one fewer time than the break level.
            for (int i = 1; i < YSGameManager.Instance.m_supporterLevelBreakLevel; i++)
            {
                YSPlayerData.LevelUpSupporter(SupporterTypes.Supporter00);
            }
            game.Run("click YSMainMenuPanel/HeroButton");
            Assert.Equal("", game.Text("YSHeroMenuPanel/supporterSummaryList[0]/nameText")); // a level short

            // One more level-up reaches the break level, so the supporter appears with a 5% bonus.
            // The staff show and the channel each add 10%, and the channel list holds only one
            // entry.
            YSPlayerData.LevelUpSupporter(SupporterTypes.Supporter00);
            game.Run("click YSMainMenuPanel/HeroButton");
            Assert.Equal(YSLocalizationManager.GetText("Supporter.Supporter00.Name"), game.Text("YSHeroMenuPanel/supporterSummaryList[0]/nameText"));
            Assert.Equal("5%", game.Text("YSHeroMenuPanel/supporterSummaryList[0]/bonusText"));
            Assert.Equal("스탭 20레벨 보너스 : 5%", game.Text("YSHeroMenuPanel/totalSupporterLevelBonusText"));
            Assert.Equal(YSLocalizationManager.GetText("StaffShow.StaffShow00.Name"), game.Text("YSHeroMenuPanel/giftSummaryList[0]/nameText"));
            Assert.Equal("스탭의 콘텐츠 : 10%", game.Text("YSHeroMenuPanel/totalGiftBonusText"));
            Assert.Equal(YSLocalizationManager.GetText("Channel.Channel00.Name"), game.Text("YSHeroMenuPanel/buildingSummaryList[0]/nameText"));
            Assert.Equal("채널 인수 보너스 : 10%", game.Text("YSHeroMenuPanel/totalBuildingBonusText"));
            Assert.Equal("", game.Text("YSHeroMenuPanel/buildingSummaryList[1]/nameText"));
            // The per-second text joins the raw number from the supporter info at level 19, with
            // no money formatting.
            Assert.Equal("초당 수입 : " + YSSupporterDataManager.GetSupporterInfo(SupporterTypes.Supporter00).GetEarningPerSec(19), game.Text("YSHeroMenuPanel/moneyPerSecText"));
        }
    }

    [Fact]
    public void SoundToggleTurnsEffectsAndMusicOffAndOnAndIsKept()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSMainMenuPanel/HeroButton");
            // The toggle mutes both sounds: the next tap's one-shot plays at volume 0, and music
            // volume is 0.
            game.Run("click YSHeroMenuPanel/fxToggleButton");
            game.Run("tap");
            Assert.Equal(0f, YSSoundManager.Instance.m_fxAudioSource.lastOneShotVolume);
            Assert.Equal(0f, YSSoundManager.Instance.m_bgmAudioSource.volume);

            // Restart keeps the muted state, and toggling back restores volume 1 for both sounds.
            game.Restart();
            Assert.Equal(0, YSSoundManager.Instance.FXVolumeLevel);
            Assert.Equal(0f, YSSoundManager.Instance.m_bgmAudioSource.volume);
            game.Run("click YSMainMenuPanel/HeroButton");
            Assert.False(YSHeroMenuPanel.Instance.m_fxToggleButton.isOn);
            game.Run("click YSHeroMenuPanel/fxToggleButton");
            game.Run("tap");
            Assert.Equal(1f, YSSoundManager.Instance.m_fxAudioSource.lastOneShotVolume);
            Assert.Equal(1f, YSSoundManager.Instance.m_bgmAudioSource.volume);

            // A music level saved through SaveVolumeLevels survives restart, while the effects
            // level stays at its maximum.
            YSSoundManager.Instance.BGMVolumeLevel = 2;
            YSSoundManager.Instance.SaveVolumeLevels();
            game.Restart();
            Assert.Equal(2, YSSoundManager.Instance.BGMVolumeLevel);
            Assert.Equal(YSSoundManager.MaxVolumeLevel, YSSoundManager.Instance.FXVolumeLevel);
        }
    }
}
