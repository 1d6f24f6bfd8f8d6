using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingMovesToTheMainSceneWithTheIntroStory()
    {
        using (TestGame game = new TestGame())
        {
            Assert.Equal("MainScene", UnityEngine.EngineHost.CurrentSceneName);
            Assert.Equal("100", game.Text("YSMainMenuPanel/totalMoneyText"));
            Assert.Equal("인트로", game.Text("YSStoryDetailPanel/titleText"));
        }
    }
}
