// Stand-in for the Unity player loop: not the real engine. The host program (the example) builds a board's
// objects between BeginLoad and EndLoad, then runs frames: Start once, then FixedUpdate and Update of active
// objects (messages found by reflection on the runtime type), then due Invokes and coroutines on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Timer { public MonoBehaviour owner; public string method; public IEnumerator routine; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static readonly List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
        internal static readonly List<KeyCode> keys = new List<KeyCode>(), nextKeys = new List<KeyCode>();

        public static float time { get; private set; }
        /// <summary>The board Application.LoadLevel asked for, or -1.</summary>
        public static int requestedLevel = -1;
        /// <summary>Where stand-ins print what the device shows or sends (the example's output).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions the game's scripts threw (Unity logs them and goes on).</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void Print(string line) { Output(line); }
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Forgets everything, kept objects and settings too (a fresh device).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyObject(go);
            timers.Clear(); touches.Clear(); nextTouches.Clear(); keys.Clear(); nextKeys.Clear(); errors.Clear();
            time = 0; requestedLevel = -1;
            PlayerPrefs.DeleteAll();
            Social.Active = null;
        }

        /// <summary>Unloads the board (objects kept with DontDestroyOnLoad stay); Awake waits for EndLoad.</summary>
        public static void BeginLoad()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keptOnLoad) DestroyObject(go);
            requestedLevel = -1;
            loading = true;
        }

        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Activated(go);
        }

        internal static void Added(MonoBehaviour mb)
        {
            if (!loading && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Awake(mb);
            foreach (Transform child in go.transform.children.ToArray()) Activated(child.gameObject);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void DestroyObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            go.transform.parent = null;
        }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static void Touch(Vector2 position, TouchPhase phase) { nextTouches.Add(new Touch { position = position, phase = phase }); }
        public static void Key(KeyCode key) { nextKeys.Add(key); }

        /// <summary>One frame of Time.deltaTime.</summary>
        public static void Frame()
        {
            touches.Clear(); touches.AddRange(nextTouches); nextTouches.Clear();
            keys.Clear(); keys.AddRange(nextKeys); nextKeys.Clear();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started) { mb.started = true; Send(mb, "Start"); }
            RunTimers(); // an Invoke(.., 0) made in Start runs before Update, as in Unity
            // FixedUpdate runs exactly once per frame here; Unity runs it on its own fixed step,
            // zero or several times per frame.
            foreach (MonoBehaviour mb in Live()) if (mb.started) Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Live()) if (mb.started) Send(mb, "Update");
            RunTimers();
            time += Time.deltaTime;
        }

        static List<MonoBehaviour> Live()
        {
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken) live.Add(mb);
            return live;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay)
        {
            timers.Add(new Timer { owner = owner, method = method, at = time + delay });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var t = new Timer { owner = owner, routine = routine };
            Step(t);
            return new Coroutine { owner = owner, routine = routine };
        }

        static void Step(Timer t)
        {
            bool more;
            try { more = t.routine.MoveNext(); }
            catch (Exception e) { Report(e); return; }
            if (!more) return;
            // Anything yielded other than WaitForSeconds resumes half a frame later, so it runs in
            // the next frame's first RunTimers, before that frame's Update. In Unity a yield of
            // null resumes after Update, and a yielded coroutine is waited for, which this stub
            // does not do.
            t.at = t.routine.Current is WaitForSeconds w ? time + w.seconds : time + Time.deltaTime / 2;
            timers.Add(t);
        }

        static void RunTimers()
        {
            while (true)
            {
                Timer due = null;
                foreach (Timer t in timers) if (t.at <= time && (due == null || t.at < due.at)) due = t;
                if (due == null) return;
                timers.Remove(due);
                if (due.owner.destroyed) continue;
                if (due.routine == null) Send(due.owner, due.method);
                else if (due.owner.gameObject.activeInHierarchy) Step(due);
            }
        }

        /// <summary>Calls a method of a script by name (a button's or a message's target), as Unity does.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = Lookup(target.GetType(), method, args.Length);
            if (m == null) throw new MissingMethodException(target.GetType().Name, method);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (args[i] is string s && ps[i].ParameterType != typeof(string))
                    args[i] = Convert.ChangeType(s, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
        }

        /// <summary>Sends a message (Start, Update, OnMouseDown...) if the script has it; errors are logged as Unity does.</summary>
        public static void Send(MonoBehaviour mb, string method)
        {
            if (Lookup(mb.GetType(), method, 0) == null) return;
            try { Call(mb, method); }
            catch (Exception e) { Report(e); }
        }

        public static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo Lookup(Type type, string name, int arity)
        {
            if (messages.TryGetValue((type, name + arity), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == arity) { found = m; break; }
            return messages[(type, name + arity)] = found;
        }
    }
}
