// Stand-in for the Unity engine API (UnityEngine): the player loop. Host is stand-in only (no such class in Unity): the program that plays Unity's part drives frames, scenes, pointer input and app events through it. Plain; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), (MethodInfo method, Type parameter)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingScene;
        internal static bool inFixedUpdate;
        static string persistentDataPath;

        /// <summary>Real seconds per frame; also the scaled step at Time.timeScale 1.</summary>
        public static float FrameStep { get; set; } = 0.02f;

        /// <summary>Scene builders by name, run by Application.LoadLevel at the end of the frame.</summary>
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

        /// <summary>URLs given to Application.OpenURL.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();

        /// <summary>Exceptions thrown by game callbacks; Unity logs them and goes on, so does the stand-in.</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        public static SystemLanguage Language { get; set; } = SystemLanguage.English;
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");

        public static string PersistentDataPath
        {
            get
            {
                if (persistentDataPath == null)
                {
                    PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
                }
                return persistentDataPath;
            }
            set
            {
                persistentDataPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Reload();
            }
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>Runs frames until that much real (unscaled) time has passed.</summary>
        public static void Seconds(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / FrameStep - 1e-4));
        }

        /// <summary>One frame: Starts, FixedUpdate, Update, coroutines, Invokes, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time.realtimeSinceStartup += FrameStep;
            Time.deltaTimeScaled = FrameStep * Time.timeScale;
            Time.time += Time.deltaTimeScaled;

            RunStarts();
            if (Time.timeScale > 0f)
            {
                inFixedUpdate = true;
                try
                {
                    SendAll("FixedUpdate");
                    ResumeCoroutines(y => y is WaitForFixedUpdate);
                }
                finally
                {
                    inFixedUpdate = false;
                }
            }
            SendAll("Update");
            ResumeCoroutines(y => !(y is WaitForFixedUpdate || y is WaitForEndOfFrame));
            RunInvokes();
            SendAll("LateUpdate");
            ResumeCoroutines(y => y is WaitForEndOfFrame);
            RunDestroys();
            if (pendingScene != null)
            {
                LoadScene();
            }
        }

        public static void ApplicationPause(bool paused) { SendAll("OnApplicationPause", paused); }

        /// <summary>Quit: OnApplicationQuit to all, then every object is disabled and destroyed.</summary>
        public static void ApplicationQuit()
        {
            SendAll("OnApplicationQuit");
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
        }

        /// <summary>Pointer pressed on a sprite's collider: OnMouseDown to the target.</summary>
        public static void MouseDown(GameObject target, Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            target?.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        }

        public static void MouseDrag(GameObject target, Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            target?.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Pointer released: OnMouseUp, then OnMouseUpAsButton when released over the same collider.</summary>
        public static void MouseUp(GameObject target, Vector3 screenPosition, bool asButton = true)
        {
            Input.mousePosition = screenPosition;
            target?.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            if (asButton)
            {
                target?.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        // ---- registry and lifecycle ----

        internal static void Track(GameObject go) { gameObjects.Add(go); }

        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        internal static List<Object> FindObjects(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in gameObjects)
            {
                if (!go.isDestroyed && go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go))
                    {
                        found.Add(go);
                    }
                    found.AddRange(go.GetComponents(type));
                }
            }
            return found;
        }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.isDestroyed && mb.go.activeInHierarchy)
            {
                Enable(mb);
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.live)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
        }

        /// <summary>Awake/OnEnable down a hierarchy that just became active.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.isDestroyed && go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>OnDisable down a hierarchy that is no longer active; its coroutines stop.</summary>
        internal static void Deactivate(GameObject go, bool root)
        {
            if (!root && !go.active)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, r => true);
                    Disable(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject, false);
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go, true);
                }
                var all = new List<GameObject>();
                CollectTree(go, all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken && !mb.isDestroyed)
                        {
                            Send(mb, "OnDestroy");
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    g.isDestroyed = true;
                    gameObjects.Remove(g);
                    foreach (Component c in g.components)
                    {
                        Forget(c);
                    }
                }
                go.transform.Attach(null);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the game object instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                c.go.components.Remove(c);
                Forget(c);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectTree(child.gameObject, all);
            }
        }

        static void Forget(Component c)
        {
            c.isDestroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, r => true);
                invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
            }
        }

        static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time + 1e-5f);
            destroys.RemoveAll(d => d.Value <= Time.time + 1e-5f);
            foreach (KeyValuePair<Object, float> d in due)
            {
                DestroyNow(d.Key);
            }
        }

        static void LoadScene()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.isDestroyed && go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            int index = new List<string>(Scenes.Keys).IndexOf(scene);
            Application.loadedLevel = Math.Max(index, 0);
            Application.loadedLevelName = scene;
            Time.levelLoadTime = Time.time;
            if (Scenes.TryGetValue(scene, out Action build) && build != null)
            {
                Guard(build);
            }
            SendAll("OnLevelWasLoaded", Application.loadedLevel);
        }

        // ---- messages ----

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.live && !mb.isDestroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        /// <summary>Sends to every started, enabled behaviour on an active object (Update-like) or every behaviour on an active object.</summary>
        static void SendAll(string message, object arg = null)
        {
            bool update = message.EndsWith("Update", StringComparison.Ordinal);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.isDestroyed || !mb.go.activeInHierarchy || (update && !(mb.started && mb.live)))
                {
                    continue;
                }
                Send(mb, message, arg, arg != null);
            }
        }

        /// <summary>Methods of that name taking at most one parameter (null when none), most derived first, private ones included.</summary>
        static (MethodInfo method, Type parameter)[] Methods(Type type, string name)
        {
            var key = (type, name);
            if (!methods.TryGetValue(key, out var found))
            {
                var list = new List<(MethodInfo, Type)>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        ParameterInfo[] p = m.GetParameters();
                        if (m.Name == name && !m.IsGenericMethodDefinition && p.Length <= 1)
                        {
                            list.Add((m, p.Length == 1 ? p[0].ParameterType : null));
                        }
                    }
                }
                methods[key] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the named method (argument if it takes one); a method returning IEnumerator runs as a coroutine.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            object result = Call(mb, name, arg, hasArg, out bool found);
            if (result is IEnumerator routine)
            {
                StartCoroutine(mb, routine, null);
            }
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg, out bool found)
        {
            var candidates = Methods(mb.GetType(), name);
            found = candidates.Length > 0;
            if (!found)
            {
                return null;
            }
            var m = Array.Find(candidates, c => hasArg && c.parameter != null && c.parameter.IsInstanceOfType(arg));
            if (m.method == null)
            {
                m = Array.Find(candidates, c => c.parameter == null);
            }
            if (m.method == null)
            {
                m = candidates[0];
            }
            object[] args = m.parameter == null ? null : new[] { hasArg && m.parameter.IsInstanceOfType(arg) ? arg : Default(m.parameter) };
            try
            {
                return m.method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.ToString());
        }

        // ---- invokes and coroutines ----

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > Time.time + 1e-5f || !invokes.Contains(i))
                {
                    continue;
                }
                invokes.Remove(i);
                if (i.target.isDestroyed || !i.target.go.activeInHierarchy)
                {
                    continue;
                }
                Call(i.target, i.method, null, false, out bool found);
                if (!found)
                {
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.isDestroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            Step(c);
            if (!c.done)
            {
                coroutines.Add(c);
            }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.FindAll(c => ReferenceEquals(c.owner, owner) && match(c)))
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        /// <summary>Runs a coroutine to its next yield; a yielded IEnumerator runs nested until it ends.</summary>
        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    break;
                }
                if (c.done)
                {
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                if (y is Coroutine awaited && awaited.done)
                {
                    continue;
                }
                c.wait = y;
                c.waitFrame = Time.frameCount;
                c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
            // A coroutine waiting on this one goes on at once, as in Unity.
            foreach (Coroutine waiter in coroutines.FindAll(w => w.wait == c))
            {
                if (!waiter.done && !waiter.owner.isDestroyed && waiter.owner.go.activeInHierarchy)
                {
                    Step(waiter);
                }
            }
        }

        static void ResumeCoroutines(Predicate<object> kind)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c) || !kind(c.wait))
                {
                    continue;
                }
                bool ready = c.wait is WaitForEndOfFrame || c.waitFrame < Time.frameCount;
                if (c.wait is WaitForSeconds)
                {
                    ready &= Time.time + 1e-5f >= c.resumeTime;
                }
                if (!ready || c.wait is Coroutine || c.owner.isDestroyed || !c.owner.go.activeInHierarchy)
                {
                    continue;
                }
                Step(c);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float resumeTime;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        internal static float deltaTimeScaled;
        internal static float levelLoadTime;

        public static float time { get; internal set; }
        public static float deltaTime { get { return Host.inFixedUpdate ? fixedDeltaTime : deltaTimeScaled; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float realtimeSinceStartup { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    /// <summary>The pointer position set by Host.MouseDown/MouseDrag/MouseUp.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }
}
