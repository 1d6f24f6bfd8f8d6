/*
 * Drives the game through TestGame and checks its scene, UI text and console output. The first
 * test checks what a fresh start shows, and that a restart on the same save skips the intro story.
 * The second points the server folder at a temporary directory to test the update prompt. Both
 * tests restore the global state they change in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingMovesToTheMainSceneWithTheIntroStory()
    {
        // Console output is captured because the ad and analytics calls show up only as printed
        // lines.
        TextWriter stdout = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            using (TestGame game = new TestGame())
            {
                Assert.Equal("MainScene", EngineHost.CurrentSceneName);
                Assert.Equal("100", game.Text("YSMainMenuPanel/totalMoneyText"));
                Assert.Equal("인트로", game.Text("YSStoryDetailPanel/titleText"));
                Assert.Equal(StoryCodes.Intro, YSStoryDetailPanel.Instance.m_storyCode);
                AudioSource bgm = YSSoundManager.Instance.m_bgmAudioSource;
                Assert.True(bgm.isPlaying);
                Assert.Same(YSMainSceneManager.Instance.m_bgm, bgm.clip);
                // Builds every localized tip key with two digits, such as Tips.00 and Tips.01, so
                // the shown tip only has to be one of them.
                string[] tips = Enumerable.Range(0, SceneBuilder.TipCount).Select(i => YSLocalizationManager.GetText("Tips." + i.ToString("00"))).ToArray();
                Assert.Contains(game.Text("YSTipManager/tipText"), tips);
                Assert.Contains("[AdMob] banner", printed.ToString());
                Assert.Contains("[GA] screen: Main", printed.ToString());
                Assert.Contains("[GA] event: Main / Start", printed.ToString());

                // On a restart with the same save, the intro story panel must not appear again.
                game.Restart();
                Assert.Equal("MainScene", EngineHost.CurrentSceneName);
                Assert.False(game.IsShown("YSStoryDetailPanel"));
            }
        }
        finally
        {
            Console.SetOut(stdout);
        }
    }

    [Theory]
    [InlineData("{\"min_execute_version\": 2}", true)]
    [InlineData(null, false)] // no app info: nothing to compare, the game goes on
    [InlineData("<html>busy</html>", false)] // no app info either
    public void UpdatePromptWhenTheAppIsBelowTheMinExecuteVersion(string appInfo, bool prompt)
    {
        string serverFolder = SceneBuilder.ServerFolder;
        // Each case gets a fresh, empty server folder, so the only app info present is the file
        // written below.
        SceneBuilder.ServerFolder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            if (appInfo != null)
            {
                File.WriteAllText(Path.Combine(SceneBuilder.ServerFolder, "app_info.json"), appInfo);
            }
            using (TestGame game = new TestGame())
            {
                game.Run("wait 3");
                // With a prompt the game stays in the loading scene; otherwise it moves on to the
                // main scene.
                Assert.Equal(prompt ? "LoadingScene" : "MainScene", EngineHost.CurrentSceneName);
                Assert.Equal(prompt, game.IsShown("YSLoadingSceneManager/updateAskText"));
                if (prompt)
                {
                    game.Run("click YSLoadingSceneManager/updateButton");
                    Assert.Equal(YSMarketDataManager.GetInstallUrl(MarketTypes.GooglePlay, SalesCountryTypes.Korea), EngineHost.LastOpenedUrl);
                    Assert.StartsWith("https://", EngineHost.LastOpenedUrl);
                }
            }
        }
        finally
        {
            Directory.Delete(SceneBuilder.ServerFolder, true);
            SceneBuilder.ServerFolder = serverFolder;
        }
    }
}
