/*
 * Drives the game's menus through TestGame and MenuPlay to check channel, gear and studio cards
 * end to end. Each test starts a fresh game, opens a menu by clicking its main-menu button, then
 * acts on rows addressed by the path constants below. Purchases and sales go through MenuPlay.Pays
 * and MenuPlay.Sells with prices read from the data managers. The checks then read player data,
 * scene state and shown controls. The last test also restarts the game to check that the equipped
 * studio is kept.
 */
using System;
using Xunit;

public class CardTests
{
    /// <summary>
    /// Row prefixes for the cloned menu items; tests append a row number and a child name, as in Ch
    /// + "1/buyButton".
    /// </summary>
    const string Ch = "YSChannelMenuPanel/contentTransform/ChannelMenuItem(Clone)#";
    const string Gear = "YSGearMenuPanel/contentTransform/GearMenuItem(Clone)#";
    const string St = "YSStudioMenuPanel/contentTransform/StudioMenuItem(Clone)#";

    [Fact]
    public void ChannelIsBoughtShownWithItsTapBonusAndSoldForItsGrownValue()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSChannelInfo info = YSChannelDataManager.GetChannelInfo(ChannelTypes.Channel00);
            // TestBonusButton is clicked before every purchase in these tests, ahead of opening
            // the menu that sells the item.
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/ChannelButton");
            MenuPlay.Pays(game, Ch + "1/buyButton", (long)info.m_price);
            MenuPlay.Story(game, StoryCodes.Channel00_Get, MenuPlay.Name("Channel.Channel00"));
            Assert.True(game.IsShown("YSMainSceneManager/buildingList[0]"));
            // The bought channel adds its own rate to a base of 1, and selling it brings the rate
            // back to exactly 1f.
            Assert.Equal(1f + info.m_additionalTapBonusRate, YSMainSceneManager.Instance.m_additionalTapBonusRate);

            // Backdating the purchase by 1000 seconds gives the sale a known age, so Sells can
            // work from the price and the per-second increase rate.
            YSPlayerData.m_channelBoughtDict[ChannelTypes.Channel00] = DateTime.Now.AddSeconds(-1000);
            MenuPlay.Sells(game, Ch + "1/sellButton", info.m_price, info.m_valueIncreaseRatePerSec);
            Assert.False(game.IsShown("YSMainSceneManager/buildingList[0]"));
            Assert.Equal(1f, YSMainSceneManager.Instance.m_additionalTapBonusRate);
        }
    }

    [Fact]
    public void GearIsBoughtWithItsStoryAndSoldForItsGrownValue()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSGearInfo info = YSGearDataManager.GetGearInfo(GearTypes.Gear00);
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/GearButton");
            MenuPlay.Pays(game, Gear + "1/buyButton", (long)info.m_price);
            MenuPlay.Story(game, StoryCodes.Gear00_Get, MenuPlay.Name("Gear.Gear00"));
            YSPlayerData.m_gearBoughtDict[GearTypes.Gear00] = DateTime.Now.AddSeconds(-1000);
            MenuPlay.Sells(game, Gear + "1/sellButton", info.m_price, info.m_valueIncreaseRatePerSec);
            Assert.False(YSPlayerData.IsGearBought(GearTypes.Gear00));
            Assert.True(game.IsShown(Gear + "1/buyButton"));
        }
    }

    [Fact]
    public void ChannelsAndStudiosOpenAtTheirCreatorLevel()
    {
        using (TestGame game = MenuPlay.Start())
        {
            int channelLevel = YSChannelDataManager.GetChannelInfo(ChannelTypes.Channel01).m_unlockLevel;
            int studioLevel = YSStudioDataManager.GetStudioInfo(StudioTypes.Studio01).m_unlockLevel;
            // One level below the lower unlock level keeps row 2 locked in both menus. The
            // expected label shows unlockLevel + 1: an unlock level of 5 expects "Lv.6".
            YSPlayerData.m_heroLevel = Math.Min(channelLevel, studioLevel) - 1;
            game.Run("click YSMainMenuPanel/ChannelButton");
            Assert.Equal("유튜버 Lv." + (channelLevel + 1) + " 필요", game.Text(Ch + "2/titleText"));
            Assert.False(game.IsShown(Ch + "2/buyButton"));
            game.Run("click YSMainMenuPanel/StudioButton");
            Assert.Equal("유튜버 Lv." + (studioLevel + 1) + " 필요", game.Text(St + "2/titleText"));
            Assert.False(game.IsShown(St + "2/buyButton"));

            // Each menu is clicked open again after the level changes, so the checks read rows
            // shown at that level.
            YSPlayerData.m_heroLevel = channelLevel;
            game.Run("click YSMainMenuPanel/ChannelButton");
            Assert.True(game.IsShown(Ch + "2/buyButton"));
            YSPlayerData.m_heroLevel = studioLevel;
            game.Run("click YSMainMenuPanel/StudioButton");
            Assert.True(game.IsShown(St + "2/buyButton"));
        }
    }

    [Fact]
    public void StudioIsEquippedWhenBoughtAnotherCanBeEquippedAndAllEarn()
    {
        using (TestGame game = MenuPlay.Start())
        {
            YSStudioInfo first = YSStudioDataManager.GetStudioInfo(StudioTypes.Studio00);
            YSStudioInfo second = YSStudioDataManager.GetStudioInfo(StudioTypes.Studio01);
            // The second studio's unlock level lets both rows be bought.
            YSPlayerData.m_heroLevel = second.m_unlockLevel;
            game.Run("click YSMainMenuPanel/TestBonusButton");
            game.Run("click YSMainMenuPanel/StudioButton");
            MenuPlay.Pays(game, St + "1/buyButton", (long)first.m_buyPrice);
            Assert.Equal("spriteList[0]", YSStudioManager.Instance.m_spriteRenderer.sprite.name);
            // A just-bought studio is equipped, so its own equip button is off.
            Assert.False(MenuPlay.On(St + "1/equipButton"));
            MenuPlay.Pays(game, St + "2/buyButton", (long)second.m_buyPrice);
            Assert.Equal("spriteList[1]", YSStudioManager.Instance.m_spriteRenderer.sprite.name);

            game.Run("click " + St + "1/equipButton");
            Assert.Equal(StudioTypes.Studio00, YSPlayerData.m_equippedResidenceType);
            Assert.Equal("spriteList[0]", YSStudioManager.Instance.m_spriteRenderer.sprite.name);
            Assert.False(MenuPlay.On(St + "1/equipButton"));
            Assert.True(MenuPlay.On(St + "2/equipButton"));
            // The total earning counts both owned studios, not only the equipped one.
            Assert.Equal(first.GetEarningPerSec() + second.GetEarningPerSec(), YSMainSceneManager.Instance.GetTotalEarningPerSec());

            // After Restart the sprite is still the first studio's, so the equip choice outlives
            // the restart.
            game.Restart();
            Assert.Equal("spriteList[0]", YSStudioManager.Instance.m_spriteRenderer.sprite.name);
        }
    }
}
