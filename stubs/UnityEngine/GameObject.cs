// Stand-in for the Unity engine's GameObject: a plain object model for the host (name, active
// state, components, messages, and the hierarchy copy behind Instantiate); not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private readonly Transform _transform;
        private bool _activeSelf = true;
        /// <summary>Part of a prefab asset: outside the scene, no life cycle.</summary>
        internal bool _isPrefab;

        public GameObject() : this("New Game Object") { }

        /// <summary>A new, active root object of the current scene, with its Transform.</summary>
        public GameObject(string name) : this(name, true) { }

        private GameObject(string name, bool register)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            if (register)
                EngineHost.AddGameObject(this);
        }

        public Transform transform { get { return _transform; } }

        /// <summary>The object itself, so code written for components reads the same on objects.</summary>
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        /// <summary>Active itself and every parent active.</summary>
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t is not null; t = t._parent)
                    if (!t._gameObject._activeSelf)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// Activating runs Awake on the behaviours of the hierarchy that never had it; deactivating
        /// stops their coroutines. Inactive objects get no Start or Update.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            // Unlike Unity, this stub sends no OnEnable or OnDisable when the active state
            // changes. Activating only runs the pending Awake calls, and deactivating only stops
            // coroutines.
            OnHierarchyActivityChanged(wasActive);
        }

        internal void OnHierarchyActivityChanged(bool wasActive)
        {
            bool isActive = activeInHierarchy;
            if (isActive == wasActive)
                return;
            if (isActive)
                EngineHost.WakeHierarchy(this);
            else
                EngineHost.StopCoroutinesIn(this);
        }

        #region Components
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; a behaviour's Awake runs at once when the object is active in
        /// the scene (outside a scene build, where Awake waits for the build's end).</summary>
        public Component AddComponent(Type componentType)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
                throw new ArgumentException("Cannot add a component of type " + componentType + ".");
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            // After Awake, Unity also calls OnEnable on an active, enabled behaviour. This stub
            // sends no OnEnable.
            if (component is MonoBehaviour behaviour)
                EngineHost.AddBehaviour(behaviour);
            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
        }

        internal void RemoveComponent(Component component)
        {
            _components.Remove(component);
            component._destroyed = true;
            if (component is MonoBehaviour behaviour)
                EngineHost.RemoveBehaviour(behaviour);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T found)
                    return found;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in _components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>The components of this object and its descendants, depth first; only those on
        /// objects active in hierarchy unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go._components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go._transform._children)
                CollectInChildren(child._gameObject, includeInactive, found);
        }
        #endregion

        #region Messages
        /// <summary>Calls the named method (public or not, declared on the behaviour's class or a base)
        /// on every behaviour of this active object, passing value when the method takes one argument.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!DeliverMessage(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>As SendMessage, on this object and then on each of its parents.</summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = _transform; t is not null; t = t._parent)
                received |= t._gameObject.DeliverMessage(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        private bool DeliverMessage(string methodName, object value)
        {
            if (_destroyed || !activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in _components.ToArray())
            {
                if (!(c is MonoBehaviour behaviour) || behaviour._destroyed)
                    continue;
                MethodInfo method = FindMessageMethod(behaviour.GetType(), methodName, value);
                if (method is null)
                    continue;
                received = true;
                object[] args = method.GetParameters().Length == 0 ? Array.Empty<object>() : new[] { value };
                EngineHost.Invoke(behaviour, method, args);
            }
            return received;
        }

        private static MethodInfo FindMessageMethod(Type type, string name, object value)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        return m;
                    if (ps.Length == 1 && (value is null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        return m;
                }
            }
            return null;
        }
        #endregion

        /// <summary>The first active scene object with the name; a name with '/' is a path of names
        /// (a leading '/' starts at a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            bool fromRoot = name.StartsWith("/");
            foreach (GameObject go in EngineHost.LiveGameObjects)
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                    continue;
                Transform t = go._transform;
                int i = parts.Length - 1;
                while (i > 0 && t._parent is not null && t._parent.name == parts[i - 1])
                {
                    t = t._parent;
                    i--;
                }
                if (i == 0 && (!fromRoot || t._parent is null))
                    return go;
            }
            return null;
        }

        internal void DestroyHierarchy()
        {
            foreach (Transform child in _transform._children.ToArray())
                child._gameObject.DestroyHierarchy();
            if (_transform._parent is not null)
                _transform._parent._children.Remove(_transform);
            _transform._parent = null;
            // Components are removed without any message. Unity calls OnDisable and OnDestroy on
            // behaviours that were awoken; this stub calls neither.
            foreach (Component c in _components.ToArray())
                RemoveComponent(c);
            _destroyed = true;
            EngineHost.RemoveGameObject(this);
        }

        #region Copy (Instantiate)
        /// <summary>
        /// Copies source and its descendants as a new root of the scene: new objects and components,
        /// every instance field copied (the engine's own bookkeeping aside). References to objects
        /// inside the copied hierarchy, also in arrays, lists, delegates and UnityEvents, point at
        /// the copies; other references are shared. Returns the map from originals to copies.
        /// </summary>
        internal static Dictionary<object, object> CloneHierarchy(GameObject source, Vector3? position)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyNode(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            if (position.HasValue)
                root._transform.position = position.Value;
            EngineHost.AddCopiedHierarchy(root);
            return map;
        }

        private static GameObject CopyNode(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name, false);
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source._transform] = copy._transform;
            copy._transform.CopyLocalFrom(source._transform);
            if (parent is not null)
            {
                copy._transform._parent = parent;
                parent._children.Add(copy._transform);
            }
            foreach (Component c in source._components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source._transform._children)
                CopyNode(child._gameObject, copy._transform, map, pairs);
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                    continue;
                // Unity's Instantiate copies only serialized fields: public ones or those marked
                // SerializeField, of types it can serialize. Every other field keeps the value set
                // by the constructor and initializers. This stub copies every declared instance
                // field, private and non-serialized ones included.
                foreach (FieldInfo f in t.GetFields(flags))
                    f.SetValue(copy, Remap(f.GetValue(source), map));
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                // Listeners added at run time with AddListener are carried over to the copy here.
                // Unity's Instantiate keeps only the persistent listeners set in the editor.
                case UnityEventBase e:
                    return e.CloneWith(d => RemapDelegate(d, map));
                // Unity does not serialize plain delegates, so on a Unity copy such a field keeps
                // whatever its initializer gives. Here the delegate is copied and retargeted.
                case Delegate d:
                    return RemapDelegate(d, map);
                case Array a:
                    Array arrayCopy = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < a.Length; i++)
                            arrayCopy.SetValue(Remap(a.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        listCopy.Add(Remap(item, map));
                    return listCopy;
                // Here a field holding any other reference stays shared between the original and
                // the copy. This covers class instances, dictionaries and other collections. In
                // Unity, the copy gets its own deserialized value for a serializable class, or no
                // copied value for a type Unity does not serialize.
                default:
                    return value;
            }
        }

        /// <summary>A delegate on an object of the hierarchy calls the copy; a lambda's captured
        /// variables (its compiler-made closure) are copied with the same remapping.</summary>
        private static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                object target = part.Target;
                object newTarget = target is Object ? Remap(target, map) : target is not null && IsClosure(target.GetType()) ? RemapClosure(target, map) : target;
                result = Delegate.Combine(result, ReferenceEquals(newTarget, target) ? part : Delegate.CreateDelegate(part.GetType(), newTarget, part.Method));
            }
            return result;
        }

        private static bool IsClosure(Type type)
        {
            return type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)
                && type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Length > 0;
        }

        private static object RemapClosure(object closure, Dictionary<object, object> map)
        {
            if (map.TryGetValue(closure, out object done))
                return done;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(closure.GetType());
            map[closure] = copy;
            foreach (FieldInfo f in closure.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = f.GetValue(closure);
                f.SetValue(copy, value is not null && IsClosure(value.GetType()) ? RemapClosure(value, map) : Remap(value, map));
            }
            return copy;
        }
        #endregion
    }
}
