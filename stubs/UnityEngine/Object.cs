// Stand-in for the Unity engine's base Object (UnityEngine.Object) and the inspector attributes the
// scripts put on fields: a plain object model for the host; not Unity's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and converts
    /// to false, as in Unity, though the C# reference stays valid.
    /// </summary>
    public class Object
    {
        private static int s_nextId;
        private int _instanceId = ++s_nextId;
        private string _name = string.Empty;
        internal bool _destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value ?? string.Empty; }

        public int GetInstanceID() { return _instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>True for a null reference or a destroyed object.</summary>
        internal static bool IsDead(Object o) { return o is null || o._destroyed; }

        public static implicit operator bool(Object o) { return !IsDead(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool deadA = IsDead(a), deadB = IsDead(b);
            if (deadA || deadB)
                return deadA && deadB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Destroys a GameObject (with its children and components) or a component at once; the
        /// object then compares equal to null. With a delay, the destruction happens in the first
        /// frame at least t seconds of game time later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsDead(obj))
                return;
            if (t > 0f)
            {
                EngineHost.ScheduleDestroy(obj, Time.time + t);
                return;
            }
            if (obj is GameObject go)
                go.DestroyHierarchy();
            else if (obj is Transform)
                Debug.LogError("Destroying the Transform component of " + obj.name + " is not permitted; destroy the GameObject instead.");
            else if (obj is Component c)
                c.gameObject.RemoveComponent(c);
            else
                obj._destroyed = true;
        }

        /// <summary>
        /// Copies a GameObject with its whole hierarchy (or the hierarchy of a component, returning
        /// the copied component) into the scene; the copy's Awake runs at once if it is active.
        /// Other objects (assets) are copied member by member.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)InstantiateCore(original, null);
        }

        /// <summary>As Instantiate(original), with the copy placed at the world position (the scripts
        /// pass no rotation but the identity).</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)InstantiateCore(original, position);
        }

        private static Object InstantiateCore(Object original, Vector3? position)
        {
            if (IsDead(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                Object asset = (Object)original.MemberwiseCloneObject();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            return (Object)GameObject.CloneHierarchy(source, position)[original];
        }

        private object MemberwiseCloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy._instanceId = ++s_nextId;
            return copy;
        }

        /// <summary>The first live object of the type (or a subclass) on an active scene object; null if none.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.LiveGameObjects)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    return go;
                foreach (Component c in go._components)
                    if (type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }
    }

    /// <summary>How SendMessage reacts when no component has the method.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    /// <summary>Marks a private field as set in the scene (here: by the host's scene builder).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Hides a field from the inspector; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>An inspector heading above a field; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
