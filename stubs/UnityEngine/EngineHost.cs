// Stand-in for the Unity engine's player loop: the API the host program and the tests drive to
// build scenes, run frames, feed input and pause or quit; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene: scene loads (built by registered builders), frames (Start, Update,
    /// coroutines), input, pause, resume and quit. Life-cycle methods are found by name on the
    /// behaviour's own class first, then up to MonoBehaviour (public or not), and only that one
    /// is called, so a `new` Awake hides the base one unless it calls base.Awake itself.
    /// </summary>
    public static class EngineHost
    {
        private static readonly Dictionary<string, Action> s_sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<GameObject> s_prefabs = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> s_delayedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool s_buildMode;
        private static string s_pendingScene;

        /// <summary>Frames run so far (coroutines use it to wait at least one frame).</summary>
        internal static int FrameCount { get; private set; }

        public static string CurrentSceneName { get; private set; }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The last URL given to Application.OpenURL.</summary>
        public static string LastOpenedUrl { get; internal set; }

        /// <summary>Root objects of the current scene in creation order (not prefabs, not destroyed).</summary>
        public static IEnumerable<GameObject> RootObjects
        {
            get { return s_gameObjects.Where(go => go.transform.parent is null).ToArray(); }
        }

        internal static List<GameObject> LiveGameObjects { get { return s_gameObjects; } }

        #region Scenes
        public static void RegisterScene(string name, Action build)
        {
            s_sceneBuilders[name] = build;
        }

        internal static bool HasScene(string name) { return s_sceneBuilders.ContainsKey(name); }

        /// <summary>
        /// Destroys every object of the current scene, runs the builder with Awake deferred, then
        /// runs Awake for each behaviour in creation order (on objects active in hierarchy), each
        /// followed by OnApplicationPause(false).
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!s_sceneBuilders.TryGetValue(name, out Action build))
                throw new ArgumentException("No scene named '" + name + "' is registered.");
            s_pendingScene = null;
            DestroyAll();
            CurrentSceneName = name;
            s_buildMode = true;
            try
            {
                build();
            }
            finally
            {
                s_buildMode = false;
            }
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b._destroyed || !b.gameObject.activeInHierarchy)
                    continue;
                if (!b._awoken)
                    Awake(b);
                if (!b._destroyed)
                    SendLifeCycle(b, "OnApplicationPause", false);
            }
        }

        /// <summary>Queued by SceneManager.LoadScene; loaded at the end of the current Step.</summary>
        internal static void QueueSceneLoad(string name) { s_pendingScene = name; }

        /// <summary>Marks go (and its hierarchy) as a prefab asset: outside the scene, no life cycle,
        /// not in RootObjects; Instantiate copies it into the scene. Objects parented under a prefab
        /// later become part of it.</summary>
        public static void MakePrefab(GameObject go)
        {
            MarkPrefab(go);
            if (go.transform.parent is not null)
                go.transform.SetParent(null, false);
            s_prefabs.Add(go);
        }

        internal static void MarkPrefab(GameObject go)
        {
            go._isPrefab = true;
            s_gameObjects.Remove(go);
            foreach (Component c in go._components)
            {
                if (c is MonoBehaviour b)
                {
                    s_behaviours.Remove(b);
                    Coroutine.StopAll(b);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
                MarkPrefab(go.transform.GetChild(i).gameObject);
        }

        private static void DestroyAll()
        {
            foreach (GameObject root in RootObjects.Concat(s_prefabs.ToArray()))
                root.DestroyHierarchy();
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_prefabs.Clear();
            s_delayedDestroys.Clear();
            Coroutine.s_running.Clear();
        }
        #endregion

        #region Frames
        /// <summary>
        /// One frame: time advances by deltaTime; Start runs (in creation order) for each enabled
        /// behaviour active in hierarchy that has not started, then Update for every started one;
        /// coroutines resume; delayed destroys happen; a queued scene load happens; the input set
        /// for this frame is cleared.
        /// </summary>
        public static void Step(float deltaTime)
        {
            if (deltaTime < 0f)
                throw new ArgumentOutOfRangeException(nameof(deltaTime));
            FrameCount++;
            Time.Advance(deltaTime);
            MonoBehaviour[] behaviours = s_behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b._destroyed && b._awoken && !b._started && b.isActiveAndEnabled)
                {
                    b._started = true;
                    SendLifeCycle(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
                if (!b._destroyed && b._started && b.isActiveAndEnabled)
                    SendLifeCycle(b, "Update");
            Coroutine.ResumeAll();
            foreach (KeyValuePair<Object, float> entry in s_delayedDestroys.ToArray())
            {
                if (Time.time >= entry.Value)
                {
                    s_delayedDestroys.Remove(entry);
                    Object.Destroy(entry.Key);
                }
            }
            if (s_pendingScene is not null)
                LoadScene(s_pendingScene);
            Input.Clear();
        }

        /// <summary>Input for the next Step only (cleared after it): keys down, held, up, and touches.</summary>
        public static void SetInput(KeyCode[] down, KeyCode[] held, KeyCode[] up, Touch[] touches)
        {
            Input.Set(down, held, up, touches);
        }

        /// <summary>OnApplicationPause(true) on every awoken behaviour active in hierarchy.</summary>
        public static void Pause() { Broadcast("OnApplicationPause", true); }

        /// <summary>OnApplicationPause(false) on every awoken behaviour active in hierarchy.</summary>
        public static void Resume() { Broadcast("OnApplicationPause", false); }

        /// <summary>OnApplicationQuit on every awoken behaviour active in hierarchy, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Destroys every object, sets Time back to 0, clears input, QuitRequested, LastOpenedUrl
        /// and the scripts' pending scene load, and reloads PlayerPrefs from
        /// prefsFolder (or from the setting when null). Registered scenes stay registered.
        /// </summary>
        public static void Reset(string prefsFolder = null)
        {
            DestroyAll();
            CurrentSceneName = null;
            s_pendingScene = null;
            FrameCount = 0;
            Time.Reset();
            Input.Clear();
            QuitRequested = false;
            LastOpenedUrl = null;
            PlayerPrefs.Load(prefsFolder);
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b._destroyed && b._awoken && b.gameObject.activeInHierarchy)
                    SendLifeCycle(b, message, args);
        }
        #endregion

        #region Registry and life cycle (used by the object model)
        internal static void AddGameObject(GameObject go) { s_gameObjects.Add(go); }

        internal static void RemoveGameObject(GameObject go)
        {
            s_gameObjects.Remove(go);
            s_prefabs.Remove(go);
        }

        /// <summary>A behaviour just added to go: registered, and awoken at once if the object is
        /// active in the scene and no scene is being built.</summary>
        internal static void AddBehaviour(MonoBehaviour b)
        {
            if (b.gameObject._isPrefab)
                return;
            s_behaviours.Add(b);
            if (!s_buildMode && b.gameObject.activeInHierarchy)
                Awake(b);
        }

        internal static void RemoveBehaviour(MonoBehaviour b)
        {
            s_behaviours.Remove(b);
            Coroutine.StopAll(b);
        }

        /// <summary>A copy made by Instantiate joins the scene; its Awake runs at once (outside a
        /// scene build) where it is active.</summary>
        internal static void AddCopiedHierarchy(GameObject root)
        {
            Register(root);
            if (!s_buildMode)
                WakeHierarchy(root);
        }

        private static void Register(GameObject go)
        {
            s_gameObjects.Add(go);
            foreach (Component c in go._components)
                if (c is MonoBehaviour b)
                    s_behaviours.Add(b);
            foreach (Transform child in go.transform._children)
                Register(child.gameObject);
        }

        /// <summary>Awake for every behaviour in go's hierarchy that is active and never had it.</summary>
        internal static void WakeHierarchy(GameObject go)
        {
            if (s_buildMode || go._isPrefab || go._destroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b && !b._awoken && !b._destroyed && go.activeInHierarchy)
                    Awake(b);
            foreach (Transform child in go.transform._children.ToArray())
                WakeHierarchy(child.gameObject);
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Component c in go._components)
                if (c is MonoBehaviour b)
                    Coroutine.StopAll(b);
            foreach (Transform child in go.transform._children)
                StopCoroutinesIn(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            s_delayedDestroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        private static void Awake(MonoBehaviour b)
        {
            b._awoken = true;
            SendLifeCycle(b, "Awake");
        }

        /// <summary>Calls the most derived method of that name and parameter count; a method that
        /// returns IEnumerator (such as `IEnumerator Start()`) is started as a coroutine.</summary>
        private static void SendLifeCycle(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo method = FindLifeCycleMethod(b.GetType(), name, args.Length);
            if (method is null)
                return;
            if (Invoke(b, method, args) is IEnumerator routine && !b._destroyed && b.gameObject.activeInHierarchy)
                b.StartCoroutine(routine);
        }

        private static MethodInfo FindLifeCycleMethod(Type type, string name, int parameterCount)
        {
            if (s_methodCache.TryGetValue((type, name, parameterCount), out MethodInfo cached))
                return cached;
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo found = null;
            for (Type t = type; found is null && t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount);
            s_methodCache[(type, name, parameterCount)] = found;
            return found;
        }

        /// <summary>Calls a script method; an exception it throws is logged (as Unity does) and the
        /// frame goes on.</summary>
        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
        #endregion
    }
}
