// Stand-in for the Unity engine's PlayerPrefs: keys kept in memory and in a JSON file
// (playerprefs.json) in the folder the setting names, so they survive a restart; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// The folder is the environment variable PLAYERPREFS_DIR, by default
    /// $HOME/.local/share/unity-stand-in/playerprefs. The file is read on first use (or on
    /// EngineHost.Reset) and written on Save() and on EngineHost.Quit(). A key holds one value of
    /// one type; a getter asked for another type gives its default.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        private static string s_folder;

        /// <summary>What the file holds: one map per value type.</summary>
        private sealed class Stored
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        /// <summary>The folder named by the setting.</summary>
        private static string DefaultFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                if (!string.IsNullOrEmpty(folder))
                    return folder;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity-stand-in", "playerprefs");
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return s_values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            EnsureLoaded();
            s_values.Remove(key);
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            s_values.Clear();
        }

        /// <summary>Writes every key to the file.</summary>
        public static void Save()
        {
            EnsureLoaded();
            Stored stored = new Stored();
            foreach (KeyValuePair<string, object> entry in s_values)
            {
                switch (entry.Value)
                {
                    case int i: stored.ints[entry.Key] = i; break;
                    case float f: stored.floats[entry.Key] = f; break;
                    case string s: stored.strings[entry.Key] = s; break;
                }
            }
            Directory.CreateDirectory(s_folder);
            string path = Path.Combine(s_folder, FileName);
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(stored, s_json));
            File.Move(path + ".tmp", path, true);
        }

        /// <summary>Forgets the keys in memory and reads them from folder (null: the setting).</summary>
        internal static void Load(string folder)
        {
            s_folder = folder ?? DefaultFolder;
            s_values.Clear();
            string path = Path.Combine(s_folder, FileName);
            if (!File.Exists(path))
                return;
            Stored stored;
            try
            {
                stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(path), s_json) ?? new Stored();
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs file " + path + " could not be read (" + e.Message + "); starting empty.");
                return;
            }
            foreach (KeyValuePair<string, int> entry in stored.ints ?? new Dictionary<string, int>())
                s_values[entry.Key] = entry.Value;
            foreach (KeyValuePair<string, float> entry in stored.floats ?? new Dictionary<string, float>())
                s_values[entry.Key] = entry.Value;
            foreach (KeyValuePair<string, string> entry in stored.strings ?? new Dictionary<string, string>())
                s_values[entry.Key] = entry.Value;
        }

        private static void EnsureLoaded()
        {
            if (s_folder is null)
                Load(null);
        }

        private static void Set(string key, object value)
        {
            EnsureLoaded();
            s_values[key] = value;
        }

        private static T Get<T>(string key, T defaultValue)
        {
            EnsureLoaded();
            return s_values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }
    }
}
