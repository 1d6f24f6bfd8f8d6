// Stand-in for the Unity engine's Time and Input (keys, touches): values the host sets for each
// frame through EngineHost; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Game time, advanced by EngineHost.Step.</summary>
    public static class Time
    {
        private static double s_time;

        /// <summary>Seconds of game time since the start (or the last EngineHost.Reset).</summary>
        public static float time { get { return (float)s_time; } }

        /// <summary>Seconds the current frame covers.</summary>
        public static float deltaTime { get; private set; }

        /// <summary>As deltaTime; the stand-in has no time scale.</summary>
        public static float unscaledDeltaTime { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            unscaledDeltaTime = dt;
            s_time += dt;
        }

        internal static void Reset()
        {
            s_time = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
        }
    }

    /// <summary>The keys used by the scripts and the host's `key` command (names as in Unity).</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    /// <summary>One finger on the screen during a frame.</summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The current frame's keys and touches, as set by EngineHost.SetInput.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        private static Touch[] s_touches = Array.Empty<Touch>();

        /// <summary>When false, only the first touch is reported.</summary>
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>True in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        /// <summary>True while the key is held, the frame it went down included.</summary>
        public static bool GetKey(KeyCode key) { return s_held.Contains(key) || s_down.Contains(key); }

        /// <summary>True in the frame the key was released.</summary>
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }

        public static Touch[] touches
        {
            get
            {
                int count = touchCount;
                Touch[] result = new Touch[count];
                Array.Copy(s_touches, result, count);
                return result;
            }
        }

        public static int touchCount { get { return multiTouchEnabled ? s_touches.Length : Math.Min(1, s_touches.Length); } }

        internal static void Set(KeyCode[] down, KeyCode[] held, KeyCode[] up, Touch[] touches)
        {
            s_down.Clear();
            s_held.Clear();
            s_up.Clear();
            s_down.UnionWith(down ?? Array.Empty<KeyCode>());
            s_held.UnionWith(held ?? Array.Empty<KeyCode>());
            s_up.UnionWith(up ?? Array.Empty<KeyCode>());
            s_touches = touches is null ? Array.Empty<Touch>() : (Touch[])touches.Clone();
        }

        internal static void Clear()
        {
            s_down.Clear();
            s_held.Clear();
            s_up.Clear();
            s_touches = Array.Empty<Touch>();
        }
    }
}
