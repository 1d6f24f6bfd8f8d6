using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the scripts: loads the scenes, runs frames, takes typed commands and prints
/// the screen as text.
/// </summary>
public static class Game
{
    /// <summary>
    /// Game time of one frame, in seconds.
    /// </summary>
    public const float FrameTime = 0.1f;

    private static bool m_registered;

    /// <summary>
    /// Loads LoadingScene and runs its frames until it has fetched the app info and moved on.
    /// </summary>
    public static void Start(string prefsFolder = null)
    {
        if (!m_registered)
        {
            SceneBuilder.Register();
            m_registered = true;
        }
        EngineHost.Reset(prefsFolder);
        EngineHost.LoadScene(SceneCodes.LoadingScene.ToString());
        Wait(2f);
    }

    /// <summary>
    /// Runs one command line; returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }

        string argument = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null;
        switch (words[0])
        {
            case "show":
                return Show(argument);
            case "click":
                return Click(argument);
            case "type":
                return Type(words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : string.Empty);
            case "tap":
                int count = argument == null ? 1 : int.Parse(argument);
                for (int i = 0; i < count; i++)
                {
                    EngineHost.SetInput(null, null, null, new[] { new Touch { fingerId = 0, phase = TouchPhase.Began } });
                    EngineHost.Step(FrameTime);
                }
                return string.Empty;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), argument, true);
                EngineHost.SetInput(new[] { key }, new[] { key }, null, null);
                EngineHost.Step(FrameTime);
                EngineHost.SetInput(null, null, new[] { key }, null);
                EngineHost.Step(FrameTime);
                return string.Empty;
            case "wait":
                Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                return string.Empty;
            case "pause":
                EngineHost.Pause();
                return string.Empty;
            case "resume":
                EngineHost.Resume();
                EngineHost.Step(FrameTime);
                return string.Empty;
            case "quit":
                Quit();
                return string.Empty;
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    /// <summary>
    /// Ends the game as Unity does: OnApplicationQuit, then the saved prefs are written.
    /// </summary>
    public static void Quit()
    {
        EngineHost.Quit();
    }

    public static void Wait(float seconds)
    {
        for (float waited = 0f; waited < seconds - 0.0001f && !EngineHost.QuitRequested; waited += FrameTime)
        {
            EngineHost.Step(FrameTime);
        }
    }

    private static string Click(string path)
    {
        GameObject target = Find(path);
        if (target == null)
        {
            return "no such object: " + path + "\n";
        }

        Selectable selectable = target.GetComponent<Toggle>() ?? (Selectable)target.GetComponent<Button>();
        if (selectable == null || !selectable.Click())
        {
            return "not clickable: " + path + "\n";
        }
        EngineHost.Step(FrameTime);
        return string.Empty;
    }

    private static string Type(string path, string text)
    {
        GameObject target = Find(path);
        InputField field = target == null ? null : target.GetComponent<InputField>();
        if (field == null || !target.activeInHierarchy)
        {
            return "no input field: " + path + "\n";
        }

        field.text = text;
        EngineHost.Step(FrameTime);
        return string.Empty;
    }

    /// <summary>
    /// The active object at a path that Show prints.
    /// </summary>
    public static GameObject Find(string path)
    {
        foreach (KeyValuePair<string, GameObject> entry in Objects())
        {
            if (entry.Key == path)
            {
                return entry.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// The screen as text: each active object under the path, with its text, button, toggle,
    /// input, image and sprite state.
    /// </summary>
    public static string Show(string path = null)
    {
        StringBuilder screen = new StringBuilder();
        foreach (KeyValuePair<string, GameObject> entry in Objects())
        {
            if (path != null && entry.Key != path && !entry.Key.StartsWith(path + "/"))
            {
                continue;
            }
            string state = State(entry.Value);
            if (state.Length > 0)
            {
                screen.Append(entry.Key).Append(state).Append('\n');
            }
        }
        return screen.ToString();
    }

    private static string State(GameObject gameObject)
    {
        StringBuilder state = new StringBuilder();
        Text text = gameObject.GetComponent<Text>();
        if (text != null)
        {
            state.Append(" \"").Append(text.text).Append('"');
        }
        InputField input = gameObject.GetComponent<InputField>();
        if (input != null)
        {
            state.Append(" [input \"").Append(input.text).Append("\"]");
        }
        Toggle toggle = gameObject.GetComponent<Toggle>();
        if (toggle != null)
        {
            state.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
        }
        Button button = gameObject.GetComponent<Button>();
        if (button != null)
        {
            state.Append(button.IsInteractable() ? " [button]" : " [button, off]");
        }
        Image image = gameObject.GetComponent<Image>();
        if (image != null && image.enabled)
        {
            state.Append(" <image");
            if (image.sprite != null)
            {
                state.Append(' ').Append(image.sprite.name);
            }
            if (image.fillAmount < 1f)
            {
                state.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            state.Append('>');
        }
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null && spriteRenderer.sprite != null)
        {
            state.Append(" <sprite ").Append(spriteRenderer.sprite.name).Append('>');
        }
        return state.ToString();
    }

    /// <summary>
    /// Every active object by its unique path; a name that its siblings share gets #n.
    /// </summary>
    private static List<KeyValuePair<string, GameObject>> Objects()
    {
        List<KeyValuePair<string, GameObject>> objects = new List<KeyValuePair<string, GameObject>>();
        AddObjects(objects, string.Empty, EngineHost.RootObjects.ToList());
        return objects;
    }

    private static void AddObjects(List<KeyValuePair<string, GameObject>> objects, string parentPath, List<GameObject> siblings)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (GameObject gameObject in siblings)
        {
            int number;
            seen.TryGetValue(gameObject.name, out number);
            seen[gameObject.name] = ++number;
            if (!gameObject.activeSelf)
            {
                continue;
            }

            bool shared = siblings.Count(s => s.name == gameObject.name) > 1;
            string path = parentPath + gameObject.name + (shared ? "#" + number : string.Empty);
            objects.Add(new KeyValuePair<string, GameObject>(path, gameObject));

            List<GameObject> children = new List<GameObject>();
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                children.Add(gameObject.transform.GetChild(i).gameObject);
            }
            AddObjects(objects, path + "/", children);
        }
    }
}
