// Stand-in for the Unity engine's art and sound types (Sprite, SpriteRenderer, Texture2D,
// AudioClip, AudioSource): plain holders with blank art and silent sound; not Unity's code.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>An image to show; blank here, known by its name.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A sound; silent here, known by its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Shows a sprite in the room.</summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>RGBA pixels, (0, 0) at the bottom left; starts transparent black.</summary>
    public class Texture2D : Object
    {
        private readonly byte[] _pixels;

        public Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("A texture needs a positive size.");
            this.width = width;
            this.height = height;
            _pixels = new byte[width * height * 4];
        }

        public int width { get; }
        public int height { get; }

        /// <summary>Copies the screen's pixels inside source (clipped to the screen) to the texture
        /// at (destX, destY). The stand-in's screen is blank: opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int x0 = Math.Max(0, (int)source.x), y0 = Math.Max(0, (int)source.y);
            int x1 = Math.Min(Screen.width, (int)(source.x + source.width)), y1 = Math.Min(Screen.height, (int)(source.y + source.height));
            for (int sy = y0; sy < y1; sy++)
            {
                int ty = destY + sy - (int)source.y;
                for (int sx = x0; sx < x1; sx++)
                {
                    int tx = destX + sx - (int)source.x;
                    if (tx < 0 || ty < 0 || tx >= width || ty >= height)
                        continue;
                    int i = (ty * width + tx) * 4;
                    _pixels[i] = _pixels[i + 1] = _pixels[i + 2] = 0;
                    _pixels[i + 3] = 255;
                }
            }
        }

        /// <summary>The texture as a PNG file (8-bit RGBA).</summary>
        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[height * (width * 4 + 1)];
            for (int row = 0; row < height; row++)
            {
                // PNG rows run top down; filter byte 0, then the row's pixels.
                int y = height - 1 - row;
                Array.Copy(_pixels, y * width * 4, raw, row * (width * 4 + 1) + 1, width * 4);
            }
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                z.Write(raw, 0, raw.Length);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;  // bits per channel
            header[9] = 6;  // RGBA
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
                chunk[4 + i] = (byte)type[i];
            Array.Copy(data, 0, chunk, 8, data.Length);
            WriteBigEndian(chunk, 8 + data.Length, Crc32(chunk, 4, data.Length + 4));
            s.Write(chunk, 0, chunk.Length);
        }

        private static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static uint Crc32(byte[] b, int start, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }

    /// <summary>
    /// Plays clips (silently): keeps whether it is playing or paused, and, as stand-in extras for
    /// tests, the last one-shot clip and the volume it played at (source volume × volume scale).
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private bool _paused;

        public AudioClip clip { get; set; }

        /// <summary>0 to 1.</summary>
        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying { get; private set; }

        public float lastOneShotVolume { get; private set; }

        public void Play()
        {
            if (!CanPlay())
                return;
            isPlaying = clip is not null;
            _paused = false;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                _paused = true;
            }
        }

        public void UnPause()
        {
            if (_paused)
            {
                isPlaying = true;
                _paused = false;
            }
        }

        public void Stop()
        {
            isPlaying = false;
            _paused = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip is null || !CanPlay())
                return;
            lastOneShotVolume = _volume * volumeScale;
        }

        private bool CanPlay()
        {
            if (isActiveAndEnabled)
                return true;
            Debug.LogWarning("Can not play a disabled audio source (" + name + ")");
            return false;
        }
    }
}
