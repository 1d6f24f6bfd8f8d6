// Stand-in for the Unity engine's Resources.Load and TextAsset: assets read from the Resources
// folder of the build output; not Unity's code.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Load("Data/hero_data") reads AppContext.BaseDirectory/Resources/Data/hero_data.* : a text
    /// file gives a TextAsset, an image a Sprite (when asked for) or a Texture2D, a sound an
    /// AudioClip, all named after the file; blank art and silent sound. A missing file, or one
    /// not of the type asked for, gives null.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".yaml", ".html", ".htm" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp" };
        private static readonly string[] AudioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            string name = Path.GetFileName(path);
            if (!Directory.Exists(folder))
                return null;
            foreach (string file in Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal))
            {
                Object asset = Create(file, systemTypeInstance);
                if (asset is not null)
                {
                    asset.name = name;
                    return asset;
                }
            }
            return null;
        }

        private static Object Create(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (TextExtensions.Contains(extension) && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file));
            if (ImageExtensions.Contains(extension))
            {
                if (type == typeof(Sprite))
                    return new Sprite();
                if (type.IsAssignableFrom(typeof(Texture2D)))
                    return new Texture2D(1, 1);
            }
            if (AudioExtensions.Contains(extension) && type.IsAssignableFrom(typeof(AudioClip)))
                return new AudioClip();
            return null;
        }
    }

    /// <summary>A text file asset: its bytes, and its text read as UTF-8.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }

        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        public string text { get { return DecodeUtf8(_bytes); } }

        public byte[] bytes { get { return (byte[])_bytes.Clone(); } }

        public override string ToString() { return text; }

        /// <summary>UTF-8 text without a leading byte order mark.</summary>
        internal static string DecodeUtf8(byte[] bytes)
        {
            string text = Encoding.UTF8.GetString(bytes);
            return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
        }
    }
}
