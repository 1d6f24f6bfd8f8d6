/*
 * Checks the data loaders against their JSON resources: market URLs, the YSMiniJSON decoder,
 * localized text with nested keys and the saved language. It also checks YSPlayerData's records of
 * purchases, high score and serialized bytes. Expected values are read straight from the resource
 * files with YSMiniJSON, so the tests follow whatever the data holds.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void MarketDataGivesEveryMarketAndCountryPairItsUrlsAndAMissingPairNone()
    {
        // The manager loads by resource name, while the expectation reads the same JSON file from
        // the build directory. RatingURL and InstallURL are each keyed by market name, then by
        // country name.
        YSMarketDataManager.LoadData("Data/market_data");
        Hashtable json = (Hashtable)YSMiniJSON.JsonDecode(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Data/market_data.json")));
        foreach (MarketTypes market in Enum.GetValues(typeof(MarketTypes)))
        {
            foreach (SalesCountryTypes country in Enum.GetValues(typeof(SalesCountryTypes)))
            {
                Assert.Equal(((Hashtable)((Hashtable)json["RatingURL"])[market.ToString()])[country.ToString()], YSMarketDataManager.GetRatingUrl(market, country));
                Assert.Equal(((Hashtable)((Hashtable)json["InstallURL"])[market.ToString()])[country.ToString()], YSMarketDataManager.GetInstallUrl(market, country));
            }
        }
        // Casting the member count to MarketTypes gives a value with no entry in the data. Both
        // lookups are expected to return empty strings for it rather than throw.
        MarketTypes missing = (MarketTypes)Enum.GetValues(typeof(MarketTypes)).Length;
        Assert.Equal("", YSMarketDataManager.GetRatingUrl(missing, SalesCountryTypes.Korea));
        Assert.Equal("", YSMarketDataManager.GetInstallUrl(missing, SalesCountryTypes.Korea));
    }

    [Fact]
    public void MiniJsonDecodesTheShapesTheDataUses()
    {
        // Covers string escapes, an empty object and an empty array nested in a list, a negative
        // number, an integer too large for int, decimals, booleans and null.
        Hashtable data = (Hashtable)YSMiniJSON.JsonDecode(
            "{ \"text\": \"a\\\"b\\\\c\\/d\\n\\u00e9\", \"list\": [1, -2, {}, []], \"big\": 762939453125000," +
            " \"rate\": 0.03, \"price\": 1500.5, \"yes\": true, \"no\": false, \"none\": null }");
        Assert.Equal("a\"b\\c/d\né", data["text"]);
        ArrayList list = (ArrayList)data["list"];
        // Numbers are compared through ToString and Parse, so the test holds whichever numeric
        // type the decoder returns.
        Assert.Equal(-2L, long.Parse(list[1].ToString()));
        Assert.Empty((Hashtable)list[2]);
        Assert.Empty((ArrayList)list[3]);
        Assert.Equal(762939453125000L, long.Parse(data["big"].ToString()));
        Assert.Equal(0.03f, float.Parse(data["rate"].ToString()));
        Assert.Equal(1500.5f, float.Parse(data["price"].ToString()));
        Assert.Equal(true, data["yes"]);
        Assert.Equal(false, data["no"]);
        // A null value keeps its key: ContainsKey is true and the value is null.
        Assert.True(data.ContainsKey("none"));
        Assert.Null(data["none"]);
        // Malformed input, here an array closed by a brace, decodes to null instead of throwing.
        Assert.Null(YSMiniJSON.JsonDecode("{\"open\": [1, 2}"));
    }

    [Fact]
    public void LocalizationReadsNestedKeysAndKeepsTheSavedLanguage()
    {
        using (TestGame game = new TestGame())
        {
            Hashtable en = (Hashtable)((Hashtable)YSMiniJSON.JsonDecode(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Localizations/localization_en.json"))))["Texts"];
            // A fresh game uses Korean. A key that names a group rather than a text, and an absent
            // key, both give an empty string.
            Assert.Equal(LanguageTypes.KO, YSPlayerManager.Instance.CurrentLanguageType);
            Assert.Equal("", YSLocalizationManager.GetText("Dialog.AdRewared"));
            Assert.Equal("", YSLocalizationManager.GetText("No.Such.Key"));

            // The saved language reads back at once and applies again after restart.
            YSPlayerManager.Instance.SaveLanguageType(LanguageTypes.EN);
            Assert.Equal(LanguageTypes.EN, YSPlayerManager.Instance.LoadLanguageType());
            game.Restart();
            Assert.Equal(LanguageTypes.EN, YSPlayerManager.Instance.CurrentLanguageType);
            Assert.Equal(((Hashtable)((Hashtable)en["Dialog"])["AdRewared"])["Title"], YSLocalizationManager.GetText("Dialog.AdRewared.Title"));

            // Loading a text asset replaces the current table. Nested keys resolve by dot path at
            // any depth, and a key from the earlier file is gone.
            YSLocalizationManager.LoadData(LanguageTypes.EN, new TextAsset("{\"Texts\": {\"A\": {\"B\": {\"C\": \"deep\"}, \"D\": \"mid\"}, \"E\": \"top\"}}"));
            Assert.Equal("deep", YSLocalizationManager.GetText("A.B.C"));
            Assert.Equal("mid", YSLocalizationManager.GetText("A.D"));
            Assert.Equal("top", YSLocalizationManager.GetText("E"));
            Assert.Equal("", YSLocalizationManager.GetText("Dialog.OK"));
        }
    }

    [Fact]
    public void PlayerDataRecordsIncomeOwnershipAndHighScore()
    {
        using (TestGame game = new TestGame())
        {
            // A channel earns its price times its per-second rate, truncated to long.
            Assert.True(YSPlayerData.BuyChannel(ChannelTypes.Channel00));
            YSChannelInfo channel = YSChannelDataManager.GetChannelInfo(ChannelTypes.Channel00);
            Assert.Equal((long)(channel.m_price * channel.m_valueIncreaseRatePerSec), YSPlayerData.GetTotalBuildingEarningPerSec());
            Assert.Equal(1, YSPlayerData.GetChannelBoughtCount());

            // Equipping a gear that was not bought is ignored. A gear can be bought only once; the
            // second buy returns false.
            YSPlayerData.EquipGear(GearTypes.Gear02);
            Assert.NotEqual(GearTypes.Gear02, YSPlayerData.m_equippedCarType);
            Assert.True(YSPlayerData.BuyGear(GearTypes.Gear02));
            Assert.False(YSPlayerData.BuyGear(GearTypes.Gear02));
            YSPlayerData.EquipGear(GearTypes.Gear02);
            Assert.Equal(GearTypes.Gear02, YSPlayerData.m_equippedCarType);
            YSGearInfo gear = YSGearDataManager.GetGearInfo(GearTypes.Gear02);
            Assert.Equal((long)(gear.m_price * gear.m_valueIncreaseRatePerSec), YSPlayerData.GetTotalCarEarningPerSec());
            Assert.Equal(1, YSPlayerData.GetCarBoughtCount());

            Assert.True(YSPlayerData.BuyTeacher(TeacherTypes.Teacher01));
            Assert.Equal(1, YSPlayerData.GetTeacherBoughtCount());
            Assert.True(YSPlayerData.GetTotalTeachersEarningPerSec() > 0);
            // Selling removes the teacher from both the count and the per-second earnings.
            YSPlayerData.SellTeacher(TeacherTypes.Teacher01);
            Assert.Equal(0, YSPlayerData.GetTeacherBoughtCount());
            Assert.Equal(0, YSPlayerData.GetTotalTeachersEarningPerSec());

            // Only a score above the stored best registers; the same score and a lower one are
            // refused.
            float best = YSPlayerData.SinglePlayHighScore;
            Assert.True(YSPlayerData.CheckAndRegisterSinglePlayHighScore(best + 10));
            Assert.False(YSPlayerData.CheckAndRegisterSinglePlayHighScore(best + 10));
            Assert.False(YSPlayerData.CheckAndRegisterSinglePlayHighScore(best + 5));
            Assert.Equal(best + 10, (float)YSPlayerData.SinglePlayHighScore);

            // The serialized bytes begin with a 4-byte float equal to 10000, and they load back. A
            // 2-byte array ends the stream early.
            byte[] data = YSPlayerData.Serialize();
            Assert.Equal(10000f, BitConverter.ToSingle(data, 0));
            YSPlayerData.Deserialize(data);
            Assert.Throws<EndOfStreamException>(() => YSPlayerData.Deserialize(new byte[2]));
        }
    }
}
