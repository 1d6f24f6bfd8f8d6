/*
 * Checks the inventory menu, where owned cards and reached hero levels reopen their stories, and
 * the story panel's paging. Each test sets player data or clicks through paths, then reads the
 * story panel's code, title, page index and sprite name. MenuPlay.Start skips the intro story that
 * a new game opens with. The paging test uses a plain TestGame so that the intro is the panel on
 * screen.
 */
using System;
using Xunit;

public class CollectionTests
{
    /// <summary>
    /// Path prefixes that are joined with child names to address objects for game.Run clicks and
    /// lookups.
    /// </summary>
    const string Inv = "YSInventoryMenuPanel/";
    const string Story = "YSStoryDetailPanel/";

    [Fact]
    public void OwnedCardsSummariesOpenTheirStories()
    {
        using (TestGame game = MenuPlay.Start())
        {
            // Card 03 of each kind is given here: supporters and teachers get a level entry, even
            // level 0, and the other kinds get a bought time.
            YSPlayerData.m_supporterLevelDict[SupporterTypes.Supporter03] = 0;
            YSPlayerData.m_teacherLevelDict[TeacherTypes.Teacher03] = 0;
            YSPlayerData.m_channelBoughtDict[ChannelTypes.Channel03] = DateTime.Now;
            YSPlayerData.m_staffShowBoughtDict[StaffShowTypes.StaffShow03] = DateTime.Now;
            YSPlayerData.m_gearBoughtDict[GearTypes.Gear03] = DateTime.Now;
            game.Run("click YSMainMenuPanel/InventoryButton");
            // Summary list, card, and the text group of its title.
            string[,] cards =
            {
                { "supporterSummaryList", "Supporter03", "Supporter" },
                { "teacherSummaryList", "Teacher03", "Teacher" },
                { "buildingSummaryList", "Channel03", "Building" },
                { "giftSummaryList", "StaffShow03", "Gift" },
                { "carSummaryList", "Gear03", "Car" },
            };
            for (int i = 0; i < cards.GetLength(0); i++)
            {
                string summary = Inv + cards[i, 0];
                // Card 02 was not given, so its summary button is expected to be disabled.
                Assert.False(MenuPlay.On(summary + "[2]"));
                Assert.Equal("iconSpriteList[3]", Game.Find(summary + "[3]/icon").GetComponent<UnityEngine.UI.Image>().sprite.name);
                game.Run("click " + summary + "[3]");
                // The story code is the card name plus _Get, and the title is its localized name.
                // For example, the third row looks up Channel03_Get and the text for
                // Building.Channel03.Name.
                MenuPlay.Story(game, Enum.Parse<StoryCodes>(cards[i, 1] + "_Get"), MenuPlay.Name(cards[i, 2] + "." + cards[i, 1]));
            }
        }
    }

    [Fact]
    public void IntroAndReachedCreatorLevelStoriesReplay()
    {
        using (TestGame game = MenuPlay.Start())
        {
            // Setting the level to the second story show level unlocks level button 1 but not
            // button 2, and button 1 opens HeroLevelUp01.
            YSPlayerData.m_heroLevel = YSGameManager.Instance.m_heroStoryShowLevelList[1];
            game.Run("click YSMainMenuPanel/InventoryButton");
            game.Run("click " + Inv + "introButton");
            MenuPlay.Story(game, StoryCodes.Intro, "인트로");
            // Skipping closes the intro so the inventory buttons underneath can be checked.
            game.Run("click " + Story + "skipButton");
            Assert.False(MenuPlay.On(Inv + "heroLevelButtonList[2]"));
            game.Run("click " + Inv + "heroLevelButtonList[1]");
            Assert.Equal(StoryCodes.HeroLevelUp01, YSStoryDetailPanel.Instance.m_storyCode);
        }
    }

    [Fact]
    public void StoryPagesFollowTheDataWithPreviousNextSkipAndOk()
    {
        // A plain TestGame opens with the Intro story on screen, which this test pages through.
        using (TestGame game = new TestGame())
        {
            YSStoryDetailPanel story = YSStoryDetailPanel.Instance;
            // On the first page the previous button is disabled, and next followed by previous
            // returns to page 0.
            Assert.False(MenuPlay.On(Story + "prevButton"));
            game.Run("click " + Story + "nextButton");
            game.Run("click " + Story + "prevButton");
            Assert.Equal(0, story.m_storyPageIdx);
            // Page sprites are named by the page index in two digits, so page 3 shows sprite 03.
            Assert.Equal("00", story.m_storyImage.sprite.name);
            int pages = YSStoryDataManager.GetStoryInfo(StoryCodes.Intro).m_pageCount;
            for (int page = 1; page < pages; page++)
            {
                game.Run("click " + Story + "nextButton");
                Assert.Equal(page, story.m_storyPageIdx);
                Assert.Equal(page.ToString("00"), story.m_storyImage.sprite.name);
                Assert.True(MenuPlay.On(Story + "prevButton"));
            }
            // Next on the last page closes the panel rather than wrapping around.
            game.Run("click " + Story + "nextButton");
            Assert.False(game.IsShown("YSStoryDetailPanel"));

            story.Open(StoryCodes.Intro, "인트로");
            game.Run("click " + Story + "skipButton");
            Assert.False(game.IsShown("YSStoryDetailPanel"));

            // A one-page story hides the next button and is closed with ok instead.
            Assert.Equal(1, YSStoryDataManager.GetStoryInfo(StoryCodes.Gear00_Get).m_pageCount);
            story.Open(StoryCodes.Gear00_Get, MenuPlay.Name("Gear.Gear00"));
            Assert.Equal("00", story.m_storyImage.sprite.name);
            Assert.False(game.IsShown(Story + "nextButton"));
            game.Run("click " + Story + "okButton");
            Assert.False(game.IsShown("YSStoryDetailPanel"));
        }
    }
}
