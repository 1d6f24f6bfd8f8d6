using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host's game from its own empty save folder and plays it through the host's commands.
/// </summary>
public class TestGame : IDisposable
{
    public readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public TestGame()
    {
        Directory.CreateDirectory(PrefsFolder);
        Start();
    }

    /// <summary>
    /// Quits as a player does and starts again on the same save.
    /// </summary>
    public void Restart()
    {
        Game.Quit();
        Start();
    }

    /// <summary>
    /// Each start is a new process to the scripts: their player data's tables start empty, as
    /// Load only fills in the keys it finds.
    /// </summary>
    private void Start()
    {
        foreach (FieldInfo field in typeof(YSPlayerData).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (field.GetValue(null) is Array array)
            {
                Array.Clear(array);
            }
            else if (field.GetValue(null) is IDictionary table)
            {
                table.Clear();
            }
        }
        Game.Start(PrefsFolder);
    }

    /// <summary>
    /// Runs a command line; fails the test on anything the host reports back.
    /// </summary>
    public void Run(string line)
    {
        string output = Game.Run(line);
        Assert.True(output.Length == 0, line + ": " + output);
    }

    public string Text(string path)
    {
        return Game.Find(path).GetComponent<Text>().text;
    }

    public bool IsShown(string path)
    {
        return Game.Find(path) != null;
    }

    public void Dispose()
    {
        Game.Quit();
        Directory.Delete(PrefsFolder, true);
    }
}
