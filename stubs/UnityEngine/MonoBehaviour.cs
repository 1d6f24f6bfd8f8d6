// Stand-in for the Unity engine's MonoBehaviour and coroutines (Coroutine, YieldInstruction,
// WaitForSeconds): a plain scheduler the host runs once a frame; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the scripts. The host calls their Awake, Start, Update, OnApplicationPause and
    /// OnApplicationQuit by name (see EngineHost).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        /// <summary>Runs the routine at once up to its first yield, then resumes it each frame after
        /// what it yielded is over (null: next frame; WaitForSeconds: game time; WWW: done;
        /// Coroutine or IEnumerator: finished). Fails (null) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null)
                throw new ArgumentNullException(nameof(routine));
            if (_destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Coroutine.s_running.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine is not null && ReferenceEquals(coroutine._owner, this))
                coroutine._done = true;
        }

        public void StopAllCoroutines()
        {
            Coroutine.StopAll(this);
        }
    }

    /// <summary>Base of what a coroutine may yield.</summary>
    public class YieldInstruction { }

    /// <summary>Yielded by a coroutine: resume once this many seconds of game time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary>A running routine, as StartCoroutine returns it; yielding it waits for its end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        internal bool _done;
        private object _waitFor;
        private float _resumeAt;
        private int _yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        internal void MoveNext()
        {
            object current;
            try
            {
                if (!_routine.MoveNext())
                {
                    _done = true;
                    return;
                }
                current = _routine.Current;
            }
            catch (Exception e)
            {
                _done = true;
                Debug.LogException(e);
                return;
            }
            _yieldFrame = EngineHost.FrameCount;
            _waitFor = current;
            if (current is WaitForSeconds wait)
                _resumeAt = Time.time + wait._seconds;
            else if (current is IEnumerator nested)
                _waitFor = _owner.StartCoroutine(nested);
        }

        /// <summary>Whether what the routine yielded is over; never in the frame it yielded.</summary>
        private bool CanResume()
        {
            if (EngineHost.FrameCount <= _yieldFrame)
                return false;
            switch (_waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= _resumeAt;
                case WWW www:
                    return www.isDone;
                case Coroutine inner:
                    return inner._done;
                default:
                    return true;
            }
        }

        /// <summary>One frame's pass: resumes, in start order, every routine whose wait is over.</summary>
        internal static void ResumeAll()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (c._done)
                    continue;
                if (Object.IsDead(c._owner))
                    c._done = true;
                else if (c.CanResume())
                    c.MoveNext();
            }
            s_running.RemoveAll(c => c._done);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_running)
                if (ReferenceEquals(c._owner, owner))
                    c._done = true;
        }
    }
}
