/*
 * Calls public members of the popup stack, detail panels, car and house managers, UIWindow escape
 * handling and the tip ticker directly, then checks what is shown. StartGame skips the intro story
 * first. The popup tests track menus opened from the main menu buttons on YSPopUpPanelManager's
 * stack. The escape test builds its own windows and a UIWindowManager on new GameObjects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PublicCallTests
{
    static TestGame StartGame()
    {
        TestGame game = new TestGame();
        game.Run("click YSStoryDetailPanel/skipButton");
        return game;
    }

    [Fact]
    public void CloseAllPopUpPanelsClosesEveryOpenPopup()
    {
        using (TestGame game = StartGame())
        {
            game.Run("click YSMainMenuPanel/HeroButton");
            game.Run("click YSMainMenuPanel/SupporterButton");
            // Closes both open menus and empties the stack.
            YSPopUpPanelManager.Instance.CloseAllPopUpPanels();
            Assert.False(game.IsShown("YSHeroMenuPanel"));
            Assert.False(game.IsShown("YSSupporterMenuPanel"));
            Assert.Equal(0, YSPopUpPanelManager.Instance.PanelStackCount);
        }
    }

    [Fact]
    public void PopupOpenedAgainMovesToTheTopAndBackClosesFromTheTop()
    {
        using (TestGame game = StartGame())
        {
            YSPopUpPanelManager popups = YSPopUpPanelManager.Instance;
            game.Run("click YSMainMenuPanel/HeroButton");
            game.Run("click YSMainMenuPanel/SupporterButton");
            // Reopening an open panel moves it to the top instead of adding it again, so the stack
            // holds two.
            game.Run("click YSMainMenuPanel/HeroButton");
            Assert.Equal(2, popups.PanelStackCount);

            // Back closes the top panel and reports true, and key B does the same. On an empty
            // stack, Back returns false.
            Assert.True(popups.Back());
            Assert.False(game.IsShown("YSHeroMenuPanel"));
            Assert.True(game.IsShown("YSSupporterMenuPanel"));
            game.Run("key B");
            Assert.False(game.IsShown("YSSupporterMenuPanel"));
            Assert.False(popups.Back());

            // Back does not close the loading lock; it stays shown until Close is called.
            YSLoadingLockPanel.Instance.Open();
            Assert.False(popups.Back());
            Assert.True(game.IsShown("YSLoadingLockPanel"));
            YSLoadingLockPanel.Instance.Close();
            Assert.False(game.IsShown("YSLoadingLockPanel"));

            game.Run("click YSMainMenuPanel/HeroButton");
            // Reset empties the stack without hiding panels, so the hero menu stays shown but Back
            // can no longer close it.
            popups.Reset();
            Assert.Equal(0, popups.PanelStackCount);
            Assert.False(popups.Back());
            Assert.True(game.IsShown("YSHeroMenuPanel"));
        }
    }

    [Fact]
    public void DetailPanelsShowTheSpriteAndDescriptionOfTheType()
    {
        using (TestGame game = StartGame())
        {
            // Each detail panel picks the sprite at the type's number and the description at its
            // localized key. For example, Gear03 gives sprite 3 and Background.Gear03.Desc.
            YSCarDetailPanel car = YSCarDetailPanel.Instance;
            car.Open(GearTypes.Gear03);
            Assert.True(game.IsShown("YSCarDetailPanel"));
            Assert.Same(car.m_carSpriteList[3], car.m_carImage.sprite);
            Assert.Equal(YSLocalizationManager.GetText("Background.Gear03.Desc"), car.m_descText.text);
            Assert.NotEmpty(car.m_descText.text);

            YSResidenceDetailPanel residence = YSResidenceDetailPanel.Instance;
            residence.Open(StudioTypes.Studio05);
            Assert.True(game.IsShown("YSResidenceDetailPanel"));
            Assert.Same(residence.m_residenceSpriteList[5], residence.m_mainImage.sprite);
            Assert.Equal(YSLocalizationManager.GetText("Residence.Studio05.Desc"), residence.m_descText.text);
            Assert.NotEmpty(residence.m_descText.text);
        }
    }

    [Fact]
    public void LevelUpShowsTheNextCarAndHouseSprite()
    {
        using (TestGame game = StartGame())
        {
            YSCarManager car = YSCarManager.Instance;
            YSHouseManager house = YSHouseManager.Instance;
            // Each level-up moves the shown sprite to the list entry for the new level, 1 then 2.
            for (int level = 1; level <= 2; level++)
            {
                car.LevelUpCar();
                house.LevelUpHouse();
                Assert.Same(car.m_carList[level], car.m_sprite.sprite);
                Assert.Same(house.m_houseList[level], house.m_houseSprite.sprite);
            }
        }
    }

    /// <summary>
    /// Makes a window on a new GameObject with the given escape action.
    /// </summary>
    static UIWindow Window(string name, UIWindow.EscapeKeyAction action)
    {
        UIWindow window = new GameObject(name).AddComponent<UIWindow>();
        window.escapeKeyAction = action;
        return window;
    }

    [Fact]
    public void EscapeHidesWindowsByTheirActionAndReopensToggleWindowsWhenNothingWasHidden()
    {
        using (TestGame game = StartGame())
        {
            UIWindow none = Window("NoneWindow", UIWindow.EscapeKeyAction.None);
            UIWindow hide = Window("HideWindow", UIWindow.EscapeKeyAction.Hide);
            UIWindow toggle = Window("ToggleWindow", UIWindow.EscapeKeyAction.Toggle);
            UIWindow back = Window("BackWindow", UIWindow.EscapeKeyAction.HideIfFocused);
            UIWindow front = Window("FrontWindow", UIWindow.EscapeKeyAction.HideIfFocused);
            new GameObject("UIWindowManager").AddComponent<UIWindowManager>();
            // Runs 0.1 s of game time so the new manager and windows are running before the first
            // Escape.
            game.Run("wait 0.1");

            // The first Escape hides Hide, Toggle and FrontWindow, which is expected to be focused
            // as the window made last. None and BackWindow stay open.
            game.Run("key Escape");
            Assert.Equal(new[] { true, false, false, true, false }, new[] { none, hide, toggle, back, front }.Select(w => w.IsOpen));
            // The second Escape hides BackWindow. The Toggle window stays closed because a window
            // was hidden on this press.
            game.Run("key Escape");
            Assert.False(back.IsOpen);
            Assert.False(toggle.IsOpen);
            // With nothing left to hide, the third Escape reopens the Toggle window. None stays
            // open and Hide stays closed.
            game.Run("key Escape");
            Assert.True(toggle.IsOpen);
            Assert.True(none.IsOpen);
            Assert.False(hide.IsOpen);
        }
    }

    [Fact]
    public void TipsTickerScrollsATipAndShowsAnotherEachRound()
    {
        using (TestGame game = StartGame())
        {
            YSTipManager tips = YSTipManager.Instance;
            // All tip texts, looked up as Tips.00, Tips.01 and so on below the tip count.
            HashSet<string> all = new HashSet<string>(Enumerable.Range(0, tips.m_tipCount).Select(i => YSLocalizationManager.GetText("Tips." + i.ToString("00"))));
            // Seeding Unity's Random makes the sequence of chosen tips repeatable.
            Random.InitState(1);
            HashSet<string> seen = new HashSet<string>();
            for (int round = 0; round < 6; round++)
            {
                // Halfway through a round, the text has moved off its start and lies between start
                // and end. The second half-wait finishes the round.
                game.Run("wait " + tips.m_tipShowTime / 2);
                float x = tips.m_tipText.transform.localPosition.x;
                Assert.InRange(x, System.Math.Min(tips.m_tipStartX, tips.m_tipEndX), System.Math.Max(tips.m_tipStartX, tips.m_tipEndX));
                Assert.NotEqual(tips.m_tipStartX, x);
                Assert.Contains(tips.m_tipText.text, all);
                seen.Add(tips.m_tipText.text);
                game.Run("wait " + tips.m_tipShowTime / 2);
            }
            // Six rounds must show at least two different tips.
            Assert.True(seen.Count > 1);
        }
    }
}
