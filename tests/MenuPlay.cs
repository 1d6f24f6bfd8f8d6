using UnityEngine.UI;
using Xunit;

/// <summary>
/// Steps the menu tests share: a game with the intro skipped, money checked around a click, the
/// story on screen.
/// </summary>
public static class MenuPlay
{
    public static TestGame Start()
    {
        TestGame game = new TestGame();
        game.Run("click YSStoryDetailPanel/skipButton");
        return game;
    }

    /// <summary>
    /// Clicks and checks that the money fell by price (a gain when negative). The click's frame
    /// may bring one half-second income too.
    /// </summary>
    public static void Pays(TestGame game, string path, long price, long slack = 0)
    {
        long before = YSPlayerData.m_money;
        game.Run("click " + path);
        long income = YSMainSceneManager.Instance.GetTotalEarningPerSec();
        Assert.InRange(before - (long)YSPlayerData.m_money, price - slack - income, price);
    }

    /// <summary>
    /// Sells a card bought 1000 s ago for its price grown by its rate for every second held
    /// (a second of slack for the test's own time).
    /// </summary>
    public static void Sells(TestGame game, string path, double price, float ratePerSec)
    {
        Pays(game, path, -(long)(price * (1 + ratePerSec * 1000.0)), (long)(price * ratePerSec) + 1);
    }

    public static void Story(TestGame game, StoryCodes code, string title)
    {
        Assert.Equal(code, YSStoryDetailPanel.Instance.m_storyCode);
        Assert.Equal(title, game.Text("YSStoryDetailPanel/titleText"));
    }

    public static string Name(string key)
    {
        return YSLocalizationManager.GetText(key + ".Name");
    }

    public static bool On(string path)
    {
        return Game.Find(path).GetComponent<Button>().interactable;
    }
}
