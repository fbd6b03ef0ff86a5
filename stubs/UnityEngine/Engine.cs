// Stand-in for Unity's player loop: activation, Awake/OnEnable/Start/Update/LateUpdate/OnDisable/
// OnDestroy, coroutines, deferred Destroy, fixed 1/50 s frames; and Time, Input, Application, Debug.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>
        /// Each frame advances time by this fixed 0.02 s. In Unity, the step follows the real time
        /// each frame took.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static double time, unscaledTime;
        public static int frameCount;
        public static System.IO.TextWriter Out = System.Console.Out;

        public static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        public static void RemoveRoot(GameObject go) => roots.Remove(go);

        public static List<GameObject> Roots() => roots.Where(r => !r.destroyed).ToList();

        public static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in Roots())
                foreach (GameObject go in Tree(root))
                    yield return go;
        }

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
        }

        public static Component Create(System.Type type) =>
            (Component)System.Activator.CreateInstance(type, true);

        public static void Register(MonoBehaviour mb) => behaviours.Add(mb);

        // ---- activation ----

        public static void Wake(GameObject go)
        {
            if (go.activeInHierarchy) Activate(go);
        }

        public static void ActivityChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            if (after) Activate(go);
            else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                WakeComponent(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
        }

        public static void WakeComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                Deactivate(child.gameObject);
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb) Disable(mb);
        }

        static void Disable(MonoBehaviour mb)
        {
            StopAllCoroutines(mb);
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            Call(mb, "OnDisable");
        }

        public static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (value)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (!mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
            }
            else if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
        }

        // ---- messages ----

        static MethodInfo Message(System.Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (m != null) break;
            }
            return messages[(type, name)] = m;
        }

        public static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) return;
            object result = Guard(() => m.Invoke(mb, null));
            if (result is IEnumerator routine && !mb.destroyed)
                mb.StartCoroutine(routine);
        }

        public static object Guard(System.Func<object> action)
        {
            try
            {
                return action();
            }
            catch (System.Exception e)
            {
                Report(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                return null;
            }
        }

        public static void Report(System.Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim() ?? "";
            string line = "exception " + e.GetType().Name + ": " + e.Message + " " + where;
            Out.WriteLine(line);
            Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
        }

        // ---- the frame ----

        public static void Frame()
        {
            frameCount++;
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (Routine r in routines.ToList())
                if (!r.done && r.Ready(false)) r.Step();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (Routine r in routines.ToList())
                if (!r.done && r.Ready(true)) r.Step();
            routines.RemoveAll(r => r.done);
            ProcessDestroys();
            time += FrameTime * Time.timeScale;
            unscaledTime += FrameTime;
            Input.EndFrame();
        }

        // ---- destroy ----

        public static void QueueDestroy(Object obj, float t) => destroys.Add((obj, time + t));

        static void ProcessDestroys()
        {
            foreach (var d in destroys.ToList())
            {
                if (d.due > time + 1e-6) continue;
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        public static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.Detach();
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) Disable(mb);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                DestroyComponent(c);
            foreach (Transform child in go.transform.children.ToList())
                DestroyTree(child.gameObject);
            go.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine(owner, routine);
            routines.Add(r);
            r.Step();
            return r.handle;
        }

        public static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine handle)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && ((routine != null && r.root == routine) || (handle != null && r.handle == handle)))
                    r.done = r.handle.done = true;
        }

        public static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines)
                if (ReferenceEquals(r.owner, owner)) r.done = r.handle.done = true;
        }

        sealed class Routine
        {
            public readonly MonoBehaviour owner;
            public readonly IEnumerator root;
            public readonly Coroutine handle = new Coroutine();
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            object wait;
            double resumeAt;
            int lastFrame = -1;
            public bool done;

            public Routine(MonoBehaviour owner, IEnumerator root)
            {
                this.owner = owner;
                this.root = root;
                stack.Push(root);
            }

            public bool Ready(bool endOfFrame)
            {
                if (wait is WaitForEndOfFrame) return endOfFrame;
                if (endOfFrame || lastFrame == frameCount) return false;
                switch (wait)
                {
                    case WaitForSeconds _: return time + 1e-6 >= resumeAt;
                    case WaitForSecondsRealtime _: return unscaledTime + 1e-6 >= resumeAt;
                    case Coroutine c: return c.done;
                    default: return true;
                }
            }

            public void Step()
            {
                lastFrame = frameCount;
                while (!done)
                {
                    IEnumerator top = stack.Peek();
                    bool moved = false;
                    try
                    {
                        moved = top.MoveNext();
                    }
                    catch (System.Exception e)
                    {
                        Report(e);
                        Finish();
                        return;
                    }
                    if (done) return;
                    if (!moved)
                    {
                        stack.Pop();
                        if (stack.Count == 0) { Finish(); return; }
                        continue;
                    }
                    wait = top.Current;
                    switch (wait)
                    {
                        case WaitForSeconds s: resumeAt = time + s.seconds; return;
                        case WaitForSecondsRealtime s: resumeAt = unscaledTime + s.seconds; return;
                        case IEnumerator e: stack.Push(e); wait = null; continue;
                        default: return;
                    }
                }
            }

            void Finish() => done = handle.done = true;
        }

        // ---- reset (between tests) ----

        public static void Reset()
        {
            foreach (GameObject root in roots.ToList())
                DestroyNow(root);
            roots.Clear();
            behaviours.Clear();
            routines.Clear();
            destroys.Clear();
            time = unscaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Input.Reset();
            Application.Reset();
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Unlike Unity, where this is an enumerable CustomYieldInstruction, it is a plain class here.
    /// Routine recognises it only by its type.
    /// </summary>
    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Always 0.02 times timeScale, unlike Unity, which measures how long the last frame took.
        /// For example, with timeScale 0.5 it reads 0.01 every frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly bool[] buttonDown = new bool[3], buttonUp = new bool[3], buttonHeld = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => buttonHeld[button] || buttonDown[button];
        public static bool GetMouseButtonDown(int button) => buttonDown[button];
        public static bool GetMouseButtonUp(int button) => buttonUp[button];

        internal static void EndFrame()
        {
            keysDown.Clear();
            System.Array.Clear(buttonDown, 0, 3);
            System.Array.Clear(buttonUp, 0, 3);
        }

        internal static void Reset()
        {
            EndFrame();
            System.Array.Clear(buttonHeld, 0, 3);
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event System.Action quitting;
        public static event System.Action<bool> focusChanged;

        internal static bool quitRequested;

        /// <summary>
        /// Always false here, unlike Unity, which gives true while running inside the editor.
        /// </summary>
        public static bool isEditor => false;
        /// <summary>
        /// Always true here, while in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isFocused { get; private set; } = true;
        /// <summary>
        /// Stored but never read, since frames advance only when Engine.Frame is called. In Unity,
        /// this value can cap the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// A fixed folder under the program's base directory, unlike Unity, where the path depends
        /// on the platform and the build.
        /// </summary>
        public static string dataPath => System.AppContext.BaseDirectory + "App/App_Data";

        /// <summary>
        /// Only sets quitRequested and does not raise quitting. In Unity, this call shuts the
        /// player down and raises quitting, but is ignored in the editor.
        /// </summary>
        public static void Quit() => quitRequested = true;

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null) return;
            try
            {
                handlers(condition, stackTrace, type);
            }
            catch (System.Exception e)
            {
                Engine.Out.WriteLine("exception " + e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void RaiseQuitting() => quitting?.Invoke();

        internal static void RaiseFocusChanged(bool focus)
        {
            isFocused = focus;
            focusChanged?.Invoke(focus);
        }

        internal static void Reset()
        {
            quitRequested = false;
            isFocused = true;
            logMessageReceived = null;
            quitting = null;
            focusChanged = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Out.WriteLine("log " + message);
            Application.Log(message?.ToString(), "", LogType.Log);
        }

        public static void LogError(object message)
        {
            Engine.Out.WriteLine("log error " + message);
            Application.Log(message?.ToString(), "", LogType.Error);
        }
    }
}
