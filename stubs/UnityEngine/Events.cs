// Stand-in for the Unity engine's events (UnityEngine.Events: UnityAction, UnityEvent): listener
// lists that UI controls invoke; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// A list of listeners. Instantiate copies it with the copied hierarchy: a listener that is a
    /// method of an object inside the copied hierarchy then calls the copy, as a listener wired in
    /// a scene does in Unity.
    /// </summary>
    public abstract class UnityEventBase
    {
        private List<Delegate> _listeners = new List<Delegate>();

        protected void Add(Delegate listener)
        {
            if (listener is not null)
                _listeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            int i = _listeners.FindLastIndex(d => Equals(d, listener));
            if (i >= 0)
                _listeners.RemoveAt(i);
        }

        /// <summary>The listeners at the time of the call, in the order added.</summary>
        protected Delegate[] Listeners { get { return _listeners.ToArray(); } }

        public void RemoveAllListeners() { _listeners.Clear(); }

        internal UnityEventBase CloneWith(Func<Delegate, Delegate> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy._listeners = _listeners.ConvertAll(d => remap(d));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (Delegate d in Listeners)
                ((UnityAction)d)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Listeners)
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
