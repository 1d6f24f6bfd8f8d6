// Stand-in for the Unity engine's Application, SystemInfo, Screen and Debug: the platform facts the
// scripts ask for, and log output to the console; not Unity's code.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Japanese,
        Korean,
        Spanish,
        Unknown,
    }

    public static class Application
    {
        /// <summary>The stand-in plays the Android build.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>The language of the current UI culture (Unknown for one not listed).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "en": return SystemLanguage.English;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>Asks the host to end (EngineHost.QuitRequested).</summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        /// <summary>Prints "OpenURL: url" and keeps it in EngineHost.LastOpenedUrl.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            EngineHost.LastOpenedUrl = url;
        }
    }

    public static class SystemInfo
    {
        private static string s_deviceId;

        /// <summary>Stable per machine: a hash of /etc/machine-id, or of the machine name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_deviceId is null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : string.Empty;
                    if (seed.Length == 0)
                        seed = Environment.MachineName;
                    s_deviceId = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return s_deviceId;
            }
        }
    }

    /// <summary>The screen of the phone the stand-in plays on (portrait 1080 x 1920).</summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>Log output, printed to the console.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }
}
