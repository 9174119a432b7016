// Stand-in for the Unity engine's player loop, and the host's side of it: scene builders
// registered by name, frames stepped with a given delta or run in real time, application
// messages (pause, quit), keys fed to Input and the URLs that the game opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static bool initializedOnLoad;

        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static bool Building { get; private set; }
        public static string ActiveSceneName { get; private set; } = string.Empty;
        public static string RequestedScene { get; private set; }
        internal static int CurrentSceneId;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        private class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Builds a registered scene: the objects of the old scene that are not kept are destroyed,
        // the builder makes the new objects, then they wake in the order they were made.
        public static void LoadScene(string name)
        {
            // Unity's SceneManager.LoadScene finishes the load in the next frame. This method
            // builds and wakes the new scene before it returns.
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.Where(o => o && o.transform.parent == null && !o.keepOnLoad).ToList())
            {
                DestroyNow(go);
            }
            CurrentSceneId++;
            ActiveSceneName = name;
            int first = objects.Count;
            Building = true;
            try
            {
                build();
            }
            finally
            {
                Building = false;
            }
            foreach (GameObject go in objects.Skip(first).Where(o => o && o.transform.parent == null).ToList())
            {
                go.ActivateTree(true);
            }
            if (!initializedOnLoad)
            {
                initializedOnLoad = true;
                // The attribute's load type is not read. Every such method in the Game assembly
                // runs once, after the first scene is built, which matches only Unity's default
                // AfterSceneLoad timing.
                RunInitializeOnLoadMethods();
            }
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingScene = name;
            RequestedScene = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        private static void RunInitializeOnLoadMethods()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name != "Game")
                {
                    continue;
                }
                foreach (Type type in assembly.GetTypes())
                {
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                        {
                            m.Invoke(null, null);
                        }
                    }
                }
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return objects.Where(o => o).ToList();
        }

        public static IEnumerable<T> All<T>(bool includeInactive = true) where T : Component
        {
            return objects.Where(o => o && (includeInactive || o.activeInHierarchy)).SelectMany(o => o.components.OfType<T>()).Where(c => c).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length)
                        .FirstOrDefault();
                }
                methods[key] = method;
            }
            return method;
        }

        // Sends an engine message (Awake, Start, Update...) to a behaviour, as Unity does, by name.
        internal static void Call(Behaviour target, string name)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null || method.GetParameters().Length > 0)
            {
                return;
            }
            try
            {
                object result = method.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new InvokeCall { target = target, method = method, time = Time.time + time });
        }

        internal static void QueueDestroy(Object obj, float time)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToList())
                {
                    DestroyComponent(c);
                }
                if (go.transform.parentValue != null)
                {
                    go.transform.parentValue.children.Remove(go.transform);
                }
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.enabledCalled)
                {
                    b.enabledCalled = false;
                    Call(b, "OnDisable");
                }
                (b as MonoBehaviour)?.StopAllCoroutines();
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.target == mb);
            }
        }

        // One frame of the player loop.
        public static void Step(float deltaTime)
        {
            // No FixedUpdate or physics step is run, unlike Unity's player loop, which runs
            // FixedUpdate ahead of Update.
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            // Time.time grows by the raw step with no timeScale applied. A WaitForSeconds or
            // Invoke delay is therefore not stretched by timeScale as it is in Unity.
            Time.time += deltaTime;
            // realtimeSinceStartup follows the stepped delta, not the wall clock as in Unity.
            Time.realtimeSinceStartup += deltaTime;
            List<MonoBehaviour> current = behaviours.ToList();
            foreach (MonoBehaviour b in current)
            {
                if (b && !b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in current)
            {
                if (b && b.started && b.isActiveAndEnabled)
                {
                    Call(b, "Update");
                }
            }
            RunCoroutines(false);
            foreach (InvokeCall call in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.target && call.target.isActiveAndEnabled)
                {
                    call.target.Receive(call.method, null);
                }
            }
            foreach (MonoBehaviour b in current)
            {
                if (b && b.started && b.isActiveAndEnabled)
                {
                    Call(b, "LateUpdate");
                }
            }
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> item in destroyQueue.Where(d => d.Value <= Time.time).ToList())
            {
                destroyQueue.Remove(item);
                DestroyNow(item.Key);
            }
            keysUp.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = pendingOperation;
                pendingScene = null;
                LoadScene(name);
                operation.isDone = true;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (!b || !b.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Coroutine c in b.coroutines.ToList())
                {
                    if (c.Ready(endOfFrame))
                    {
                        c.Step();
                    }
                }
            }
        }

        // Runs frames in real time until Application.Quit, or for the given seconds when above 0.
        public static void Run(float seconds, Action afterFrame = null)
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (!QuitRequested && (seconds <= 0f || clock.Elapsed.TotalSeconds < seconds))
            {
                System.Threading.Thread.Sleep(16);
                double now = clock.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
                afterFrame?.Invoke();
            }
        }

        public static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b && b.isActiveAndEnabled)
                {
                    b.Receive(message, value);
                }
            }
        }

        public static void ApplicationPause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
        }

        // As Unity does on quit, PlayerPrefs are written to disk after OnApplicationQuit.
        public static void ApplicationQuit()
        {
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static void KeyUp(KeyCode key)
        {
            keysUp.Add(key);
        }

        // Destroys every object and forgets all state, so that a test starts from nothing.
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o && o.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            scenes.Clear();
            OpenedUrls.Clear();
            keysUp.Clear();
            pendingScene = null;
            RequestedScene = null;
            QuitRequested = false;
            initializedOnLoad = false;
            ActiveSceneName = string.Empty;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            PlayerPrefs.Reload();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// This equals deltaTime because timeScale is never applied. In Unity, deltaTime is this
        /// value times timeScale.
        /// </summary>
        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }
    }
}
