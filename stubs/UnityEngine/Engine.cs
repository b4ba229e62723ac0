// Stand-in for the Unity engine's player loop: it keeps the live objects, sends the lifecycle
// messages (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable), runs coroutines
// and steps simulated time. The host (host/) calls Step once a frame. Written from what the
// game's scripts rely on (../shared/engine.md); no engine code is copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_name;
        internal bool m_done;
        internal int m_resumeFrame;
        internal double m_resumeTime;
        internal bool m_endOfFrame;
        internal Coroutine m_waitFor;
    }

    public static class Engine
    {
        static readonly List<Component> s_components = new List<Component>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool s_loading;
        static int s_frame;

        /// <summary>Where the game's log lines go (the host's standard output).</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>Where exceptions thrown by the game's scripts go (standard error).</summary>
        public static Action<string> Errors = Console.Error.WriteLine;

        /// <summary>Set by Application.Quit; the host ends the run.</summary>
        public static bool QuitRequested;

        /// <summary>While the host builds the scene, Awake and OnEnable wait for EndLoad.</summary>
        public static void BeginLoad() { s_loading = true; }

        public static void EndLoad()
        {
            s_loading = false;
            foreach (Component c in s_components.ToArray())
                if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Added(Component c)
        {
            s_components.Add(c);
            if (!s_loading && c.gameObject.activeInHierarchy) Wake(c);
        }

        /// <summary>Awake once, then OnEnable unless it is a disabled Behaviour.</summary>
        static void Wake(Component c)
        {
            Awake(c);
            if (!(c is Behaviour b) || b.enabled) Enabled(c, true);
        }

        static void Awake(Component c)
        {
            if (c.m_awoken) return;
            c.m_awoken = true;
            Call(c, "Awake");
        }

        static void Enabled(Component c, bool value)
        {
            c.EngineEnabled(value);
            Call(c, value ? "OnEnable" : "OnDisable");
        }

        internal static void EnableChanged(Behaviour b, bool value)
        {
            if (s_loading) return;
            Awake(b);
            Enabled(b, value);
        }

        /// <summary>Runs a change of activeSelf or parent, then sends OnEnable/OnDisable to the
        /// components whose object changed activeInHierarchy.</summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            List<GameObject> tree = new List<GameObject>();
            Subtree(root.transform, tree);
            bool[] before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
            change();
            if (s_loading) return;
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                bool now = go.activeInHierarchy;
                if (now == before[i]) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (now) Awake(c);
                    if (!(c is Behaviour b) || b.enabled) Enabled(c, now);
                }
                if (!now) foreach (Coroutine co in s_coroutines) if (co.m_owner.m_gameObject == go) co.m_done = true;
            }
        }

        static void Subtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.m_children) Subtree(child, list);
        }

        // -- messages ---------------------------------------------------------------------

        /// <summary>A message method by name on the class or its bases, private ones included;
        /// the most derived declaration wins. paramCount -1 takes any.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && (paramCount < 0 || m.GetParameters().Length == paramCount)) { found = m; break; }
                }
            }
            s_methods[key] = found;
            return found;
        }

        static object Invoke(Component target, MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (args.Length != ps.Length) args = ps.Length == 0 ? new object[0] : new object[] { args.Length > 0 ? args[0] : null };
            for (int i = 0; i < ps.Length; i++)
            {
                if (args[i] is IConvertible && ps[i].ParameterType.IsPrimitive && args[i].GetType() != ps[i].ParameterType)
                    args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            Errors("exception: " + e);
        }

        /// <summary>Calls a parameterless message if the component has it; a routine it returns is
        /// started as a coroutine.</summary>
        internal static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m == null) return;
            object r = Invoke(c, m, new object[0]);
            // Any parameterless message that returns a routine is started here as a coroutine,
            // Awake included. Unity runs a routine returned by Start, but Awake cannot be a
            // coroutine there.
            if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
        }

        /// <summary>Calls a one-argument message (OnTriggerEnter2D...) if the component has it.</summary>
        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 1);
            if (m != null) Invoke(c, m, new object[] { arg });
        }

        /// <summary>Messages are not sent to an inactive object.</summary>
        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy) foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = (hasValue ? FindMethod(c.GetType(), name, 1) : null) ?? FindMethod(c.GetType(), name, 0);
                if (m == null) continue;
                received = true;
                Invoke(c, m, hasValue ? new object[] { value } : new object[0]);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        /// <summary>Sends a message to every behaviour, as the player does at pause and quit.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (Component c in s_components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = FindMethod(c.GetType(), name, args.Length);
                if (m != null) Invoke(c, m, (object[])args.Clone());
            }
        }

        // -- coroutines -------------------------------------------------------------------

        internal static IEnumerator CallRoutine(MonoBehaviour owner, string name, object value)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, value == null ? 0 : 1) ?? FindMethod(owner.GetType(), name, -1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Invoke(owner, m, value == null ? new object[0] : new object[] { value }) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_name = name };
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_coroutines)
                if (c.m_owner == owner && match(c)) c.m_done = true;
        }

        static void Advance(Coroutine c)
        {
            c.m_waitFor = null;
            c.m_endOfFrame = false;
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || c.m_done) { c.m_done = true; return; }
            object y = c.m_routine.Current;
            c.m_resumeFrame = s_frame + 1;
            c.m_resumeTime = 0;
            if (y is WaitForSeconds w) c.m_resumeTime = Time.s_time + w.m_seconds;
            else if (y is WaitForEndOfFrame) { c.m_endOfFrame = true; c.m_resumeFrame = s_frame; }
            else if (y is IEnumerator nested) c.m_waitFor = StartCoroutine(c.m_owner, nested, null);
            else if (y is Coroutine other) c.m_waitFor = other;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.m_done || c.m_endOfFrame != endOfFrame || s_frame < c.m_resumeFrame) return false;
            if (c.m_waitFor != null && !c.m_waitFor.m_done) return false;
            return Time.s_time >= c.m_resumeTime - 1e-6;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (Ready(c, endOfFrame)) Advance(c);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // -- the frame --------------------------------------------------------------------

        static bool Runs(Component c)
        {
            return c is MonoBehaviour b && b.m_started && b.isActiveAndEnabled;
        }

        /// <summary>One frame of dt seconds: Start, FixedUpdate and physics, Update, coroutines,
        /// LateUpdate, end-of-frame coroutines.</summary>
        public static void Step(float dt)
        {
            s_frame++;
            Time.Advance(dt);
            Component[] all = s_components.ToArray();
            foreach (Component c in all)
            {
                if (c is MonoBehaviour b && !b.m_started && b.isActiveAndEnabled)
                {
                    b.m_started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per step, and physics is simulated over that step's
            // Time.deltaTime. Unity runs FixedUpdate zero or more times a frame at its own fixed
            // timestep.
            foreach (Component c in all) if (Runs(c)) Call(c, "FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            foreach (Component c in all) if (Runs(c)) Call(c, "Update");
            StepCoroutines(false);
            foreach (Component c in all) if (Runs(c)) Call(c, "LateUpdate");
            StepCoroutines(true);
        }

        internal static IEnumerable<T> Live<T>()
        {
            foreach (Component c in s_components)
                if (c is T t) yield return t;
        }
    }
}
