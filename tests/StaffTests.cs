/*
 * Checks the staff menus for supporters, teachers and staff shows: buying, levelling, prices,
 * earnings, unlock requirements, tap bonuses and selling. Each test starts through MenuPlay.Start.
 * It either clicks through the menus with the MenuPlay helpers or writes levels straight into the
 * player data's level dictionaries, mostly followed by CalculateSupporters or CalculateTeachers.
 * Stored levels count from 0 and are shown from 1, so a stored 1 reads Lv.2. Curve repeats the
 * level-up price growth so expected prices are worked out apart from the game.
 */
using Xunit;

public class StaffTests
{
    /// <summary>
    /// Row prefixes for the three menus; append the 1-based row number and a child name.
    /// </summary>
    const string Sup = "YSSupporterMenuPanel/contentTransform/SupporterMenuItem(Clone)#";
    const string Tea = "YSTeacherMenuPanel/contentTransform/TeacherMenuItem(Clone)#";
    const string Show = "YSStaffShowMenuPanel/contentTransform/StaffShowMenuItem(Clone)#";

    [Fact]
    public void SupporterIsBoughtWithItsStoryLevelledUpAndShownInTheRoom()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSSupporterInfo info = YSSupporterDataManager.GetSupporterInfo(SupporterTypes.Supporter00);
            game.Run("click YSMainMenuPanel/SupporterButton");
            Assert.False(game.IsShown("YSMainSceneManager/supporterList[0]"));
            // The first supporter costs its buy price and is followed by its story; it shows in
            // the room only once bought.
            MenuPlay.Pays(game, Sup + "1/buyButton", info.m_buyPrice);
            MenuPlay.Story(game, StoryCodes.Supporter00_Get, MenuPlay.Name("Supporter.Supporter00"));
            Assert.True(game.IsShown("YSMainSceneManager/supporterList[0]"));
            game.Run("click YSStoryDetailPanel/okButton");
            // The first level-up costs the level-0 price and moves the stored level from 0 to 1,
            // shown as Lv.2 with the level-1 earning.
            MenuPlay.Pays(game, Sup + "1/levelUpButton", info.GetLevelUpPrice(0));
            Assert.Equal(MenuPlay.Name("Supporter.Supporter00") + " Lv.2", game.Text(Sup + "1/titleText"));
            Assert.Equal("초당 수입 : " + info.GetEarningPerSec(1), game.Text(Sup + "1/earningText"));
        }
    }

    [Fact]
    public void SupporterAddsItsTapBonusAtLevelTwentyAndOpensTheNextAtThirty()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSSupporterInfo info = YSSupporterDataManager.GetSupporterInfo(SupporterTypes.Supporter00);
            YSPlayerData.m_heroLevel = 99;
            YSHero.Instance.Reset();
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            // Stored 18 is Lv.19, one level below the tap bonus.
            YSPlayerData.m_supporterLevelDict[SupporterTypes.Supporter00] = 18;
            YSPlayerData.CalculateSupporters();
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/SupporterButton");
            game.Run("tap");
            long perTap = YSHero.Instance.GetMoneyPerTap();
            Assert.Equal("+" + perTap, game.Text("YSMainMenuPanel/earningWhenTapText"));
            // One level-up reaches stored 19, Lv.20, and the next tap is multiplied by 1 + the
            // supporter's tap bonus rate, truncated: 1000 a tap with a 0.5 rate shows +1500.
            game.Run("click " + Sup + "1/levelUpButton");
            game.Run("tap");
            Assert.Equal("+" + (long)(perTap * (1f + info.m_additionalTapBonusRate)), game.Text("YSMainMenuPanel/earningWhenTapText"));

            // Levels count from 0 and show from 1: stored 29 is Lv.30.
            Assert.Equal(MenuPlay.Name("Supporter.Supporter00") + " Lv.30 필요", game.Text(Sup + "2/titleText"));
            Assert.False(game.IsShown(Sup + "2/buyButton"));
            // Stored 28 plus one level-up gives 29, Lv.30, which unlocks the second supporter's
            // buy button.
            YSPlayerData.m_supporterLevelDict[SupporterTypes.Supporter00] = 28;
            YSPlayerData.CalculateSupporters();
            game.Run("click " + Sup + "1/levelUpButton");
            MenuPlay.Pays(game, Sup + "2/buyButton", YSSupporterDataManager.GetSupporterInfo(SupporterTypes.Supporter01).m_buyPrice);
            Assert.True(YSPlayerData.IsSupporterBought(SupporterTypes.Supporter01));
        }
    }

    /// <summary>
    /// The level-up price grows step by step, each level down to 1 adding
    /// 2% x level + 0.021% x (level - 1) x level of the price so far, truncated.
    /// </summary>
    static long Curve(long price, int level)
    {
        // Works from the target level down to 1, each step adding the truncated fraction of the
        // running price, computed in float; level 0 returns the price unchanged. With 1000 and
        // level 2: step 2 adds 4.042%, 40, giving 1040; step 1 adds 2% of 1040, 20, giving 1060.
        for (int l = level; l > 0; l--)
        {
            price += (long)(price * (0.02f * l + 0.00021f * ((l - 1) * l)));
        }
        return price;
    }

    [Fact]
    public void SupporterAndTeacherPricesFollowTheCurveAndEarningsTheLevel()
    {
        // The formula's own example: base 1000 at level 1 grows by 2%.
        Assert.Equal(1020, new YSSupporterInfo { m_baseLevelUpPrice = 1000 }.GetLevelUpPrice(1));
        using (TestGame game = MenuPlay.Start())
        {
            YSSupporterInfo supporter = YSSupporterDataManager.GetSupporterInfo(SupporterTypes.Supporter00);
            YSTeacherInfo teacher = YSTeacherDataManager.GetTeacherInfo(TeacherTypes.Teacher00);
            YSPlayerData.BuySupporter(SupporterTypes.Supporter00);
            YSPlayerData.BuyTeacher(TeacherTypes.Teacher00);
            YSPlayerData.m_supporterLevelDict[SupporterTypes.Supporter00] = 40;
            YSPlayerData.m_teacherLevelDict[TeacherTypes.Teacher00] = 40;
            YSPlayerData.CalculateSupporters();
            YSPlayerData.CalculateTeachers();
            game.Run("click YSMainMenuPanel/TestBonusButton");

            game.Run("click YSMainMenuPanel/SupporterButton");
            // Stored 40 prices the next level with the curve at 40. After paying, stored 41 earns
            // 42 times the base, so earnings are base x (stored level + 1).
            long price = Curve(supporter.m_baseLevelUpPrice, 40);
            Assert.Equal("가격 : " + YSGlobal.GetMoneyString(price), game.Text(Sup + "1/priceText"));
            MenuPlay.Pays(game, Sup + "1/levelUpButton", price);
            Assert.Equal("초당 수입 : " + YSGlobal.GetMoneyString(supporter.m_baseEarning * 42), game.Text(Sup + "1/earningText"));

            game.Run("click YSMainMenuPanel/TeacherButton");
            price = Curve(teacher.m_baseLevelUpPrice, 40);
            Assert.Equal("가격 : " + YSGlobal.GetMoneyString(price), game.Text(Tea + "1/priceText"));
            MenuPlay.Pays(game, Tea + "1/levelUpButton", price);
            Assert.Equal("초당 수입 : " + YSGlobal.GetMoneyString(teacher.m_baseEarningPerSec * 42), game.Text(Tea + "1/earningText"));
            // The room total is both incomes summed at stored level 41.
            Assert.Equal((supporter.m_baseEarning + teacher.m_baseEarningPerSec) * 42, YSMainSceneManager.Instance.GetTotalEarningPerSec());
        }
    }

    [Fact]
    public void TeacherIsBoughtLevelledUpEarnsAndShowsInTheRoom()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSTeacherInfo info = YSTeacherDataManager.GetTeacherInfo(TeacherTypes.Teacher00);
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/TeacherButton");
            // Teachers are bought at their unlock price, then follow the same story and level-up
            // steps as supporters.
            MenuPlay.Pays(game, Tea + "1/buyButton", info.m_unlockPrice);
            MenuPlay.Story(game, StoryCodes.Teacher00_Get, MenuPlay.Name("Teacher.Teacher00"));
            Assert.True(game.IsShown("YSMainSceneManager/teacherList[0]"));
            MenuPlay.Pays(game, Tea + "1/levelUpButton", info.GetLevelUpPrice(0));
            Assert.Equal(MenuPlay.Name("Teacher.Teacher00") + " Lv.2", game.Text(Tea + "1/titleText"));
            // After a second, the main label shows the level-1 earning per second.
            game.Run("wait 1");
            Assert.Equal(info.GetEarningPerSec(1) + "/초", game.Text("YSMainMenuPanel/baseEarningPerSecText"));
        }
    }

    [Fact]
    public void StaffShowOpensWithItsOwnSupporterAddsItsTapBonusAndSellsForMoreLater()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSStaffShowInfo info = YSStaffShowDataManager.GetStaffShowInfo(StaffShowTypes.StaffShow01);
            // StaffShow01 depends on Supporter01, set here to stored 29 (Lv.30), while the
            // StaffShow00 row still asks for Supporter00 at Lv.30.
            YSPlayerData.BuySupporter(SupporterTypes.Supporter01);
            YSPlayerData.m_supporterLevelDict[SupporterTypes.Supporter01] = 29;
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/StaffShowButton");
            Assert.Equal(MenuPlay.Name("Supporter.Supporter00") + " Lv.30 필요", game.Text(Show + "1/titleText"));
            Assert.False(game.IsShown(Show + "1/buyButton"));

            // Before the purchase, the tap bonus comes only from supporter level breaks; buying
            // the show multiplies it by 1 + the show's own rate.
            float rate = 1f + YSPlayerData.GetTotalSupporterLevelBreakBonusRate();
            MenuPlay.Pays(game, Show + "2/buyButton", (long)info.m_price);
            MenuPlay.Story(game, StoryCodes.StaffShow01_Get, MenuPlay.Name("StaffShow.StaffShow01"));
            Assert.Equal(rate * (1f + info.m_additionalTapBonusRate), YSMainSceneManager.Instance.m_additionalTapBonusRate);
            // Back-dating the purchase by 1000 seconds lets the sell price grow by the show's
            // per-second value increase.
            YSPlayerData.m_staffShowBoughtDict[StaffShowTypes.StaffShow01] = System.DateTime.Now.AddSeconds(-1000);
            MenuPlay.Sells(game, Show + "2/sellButton", info.m_price, info.m_valueIncreaseRatePerSec);
            Assert.False(YSPlayerData.IsStaffShowBought(StaffShowTypes.StaffShow01));
            // Once the show is sold, the bonus falls back to the supporter-only rate.
            Assert.Equal(rate, YSMainSceneManager.Instance.m_additionalTapBonusRate);
        }
    }
}
