// Stand-in for Unity's player loop. The host (the player program or a test) calls Frame or Advance:
// each frame runs Start, Update, the coroutines, the Invokes, LateUpdate, WaitForEndOfFrame and
// the end-of-frame Destroy, as Unity does. Message methods are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool endOfFrame;

        /// <summary>Run once a frame after Update, with the frame's delta time (DOTween uses it).</summary>
        internal static event Action<float> ticked;
        /// <summary>Run by Reset, so other stand-ins drop their own state.</summary>
        internal static event Action resetting;

        /// <summary>Destroys the whole scene and clears time, coroutines and invokes.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) g.DestroyNow();
            roots.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            invokes.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            if (resetting != null) resetting();
        }

        /// <summary>Runs frames of step seconds until the given time has passed (simulated time).</summary>
        public static void Advance(float seconds, float step = 1f / 30f)
        {
            float end = Time.time + seconds - step * 0.001f;
            do Frame(step); while (Time.time < end);
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            List<Behaviour> live = ActiveBehaviours();
            foreach (Behaviour b in live)
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in live)
                if (Alive(b)) Send(b, "Update");
            if (ticked != null) ticked(dt);
            endOfFrame = false;
            StepRoutines();
            foreach (var inv in invokes.ToArray())
                if (inv.at <= Time.time)
                {
                    invokes.Remove(inv);
                    if (Alive(inv.target)) Send(inv.target, inv.method);
                }
            foreach (Behaviour b in ActiveBehaviours())
                if (b.started && Alive(b)) Send(b, "LateUpdate");
            endOfFrame = true;
            StepRoutines();
            endOfFrame = false;
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                o.DestroyNow();
            }
        }

        static bool Alive(Behaviour b) { return b != null && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy; }

        static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in roots.ToArray())
                foreach (Behaviour b in g.GetComponentsInChildren<Behaviour>(false))
                    if (b.enabled && b.awoken) list.Add(b);
            return list;
        }

        internal static void Wake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeSelf) return;
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b) Wake(b);
            foreach (Transform child in g.transform.children.ToArray()) Activate(child.gameObject);
        }

        /// <summary>Calls the parameterless message method of that name, if the component's class has one.</summary>
        internal static void Send(Component c, string method)
        {
            MethodInfo m = FindMessage(c.GetType(), method);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        static MethodInfo FindMessage(Type type, string method)
        {
            MethodInfo m;
            if (messages.TryGetValue((type, method), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            messages[(type, method)] = m;
            return m;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            Step(c);
            if (!c.done) routines.Add(c);
            return c;
        }

        static void StepRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) { routines.Remove(c); continue; }
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; routines.Remove(c); continue; }
                if (Ready(c))
                {
                    Step(c);
                    if (c.done) routines.Remove(c);
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waitingOn;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds s) return Time.time >= c.waitStart + s.seconds;
            // As in Unity, a routine that yielded a request goes on in a later frame, never the one it yielded in.
            if (w is WWW www) return www.isDone && c.waitFrame < Time.frameCount;
            return c.waitFrame < Time.frameCount;
        }

        /// <summary>When set (the player does), an exception in a message or coroutine is logged and the
        /// frame goes on, as in Unity; otherwise (tests) it is thrown to the host.</summary>
        public static bool logExceptions;

        static void Fail(Exception e)
        {
            if (!logExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogError(e);
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { c.done = true; Fail(e); return; }
            if (!more) { c.done = true; return; }
            c.waitingOn = c.routine.Current;
            c.waitStart = Time.time;
            c.waitFrame = Time.frameCount;
        }

        internal static void Invoke(MonoBehaviour target, string method, float time) { invokes.Add((Time.time + time, target, method)); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingOn;
        internal float waitStart;
        internal int waitFrame;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type t) { type = t; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
