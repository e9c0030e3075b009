// Stand-in-only class (no Unity counterpart): the host side of the engine. It keeps the one scene
// (its roots), registers and loads scenes, and runs frames: posted actions, Time.time, Start, Update,
// due Invokes and coroutines, then end-of-frame destroys and scene loads. All state is static.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static int frame;
        static string sceneToLoad;

        class Invocation { public MonoBehaviour target; public string method; public float due; public int frame; }

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' is not registered."); return; }
            // Unlike Unity's SceneManager.LoadScene, which finishes on the next frame, this
            // destroys every root at once (sending OnDisable and OnDestroy), drops queued
            // destroys, Invokes and coroutines, then runs build. RequestScene is the deferred
            // route, taken from EndOfFrame.
            foreach (var r in roots.ToArray()) DestroyNow(r);
            toDestroy.Clear(); invokes.Clear(); coroutines.Clear();
            build();
        }

        public static void Post(Action action) => posted.Enqueue(action);

        public static void RunFrame()
        {
            frame++;
            // Time.time is the raw Stopwatch seconds since EngineHost was first used, read once at
            // the start of each frame, so it follows wall-clock time and is not scaled like
            // Unity's game clock.
            Time.time = (float)clock.Elapsed.TotalSeconds;
            // Only what was posted before the frame began; what arrives during it waits for the next.
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out var a); n--) Safely(a);
            var all = behaviours.ToArray();
            foreach (var m in all)
                if (m.onEnabled && !m.destroyed && !m.started) { m.started = true; Send(m, "Start"); }
            foreach (var m in behaviours.ToArray())
                if (m.onEnabled && !m.destroyed && m.started) Send(m, "Update");
            foreach (var inv in invokes.ToArray())
            {
                if (inv.frame >= frame || Time.time < inv.due) continue;
                invokes.Remove(inv);
                if (!Live(inv.target)) continue;
                if (Method(inv.target.GetType(), inv.method) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Send(inv.target, inv.method);
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!Live(co.owner)) co.done = true;
                else if (co.Ready) co.Step();
            }
            coroutines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        public static bool RunUntil(Func<bool> condition, double timeoutSeconds)
        {
            var end = clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (true)
            {
                RunFrame();
                if (condition()) return true;
                if (clock.Elapsed.TotalSeconds >= end) return false;
                Thread.Sleep(5);
            }
        }

        public static void RunFor(double seconds) => RunUntil(() => false, seconds);

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (sceneToLoad != null) { var s = sceneToLoad; sceneToLoad = null; LoadScene(s); }
        }

        internal static void RequestScene(string name) => sceneToLoad = name;

        internal static void QueueDestroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !o.destroyed && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform t) o = t.gameObject;
            if (o is GameObject g)
            {
                var all = new List<Component>();
                Collect(g, all);
                foreach (var c in all) if (c is MonoBehaviour m && m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable"); }
                foreach (var c in all) if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                foreach (var c in all) { if (c is MonoBehaviour m) behaviours.Remove(m); c.destroyed = true; c.go.destroyed = true; }
                g.transform.SetParentRaw(null);
                roots.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    if (m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable"); }
                    if (m.awoken) Send(m, "OnDestroy");
                    behaviours.Remove(m);
                }
                c.destroyed = true;
                c.go?.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Collect(GameObject g, List<Component> into)
        {
            into.AddRange(g.comps);
            foreach (var ch in g.transform.children) Collect(ch.gameObject, into);
        }

        // Brings every behaviour under go in line with whether it is active in the hierarchy.
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour m) RefreshOne(m);
            foreach (var ch in go.transform.children.ToArray()) Refresh(ch.gameObject);
        }

        internal static void RefreshOne(MonoBehaviour m)
        {
            if (m.destroyed || m.go == null) return;
            bool active = m.go.activeInHierarchy;
            if (active && !m.awoken) { m.awoken = true; Send(m, "Awake"); }
            bool want = m.enabled && !m.destroyed && m.go.activeInHierarchy;
            if (want && !m.onEnabled) { m.onEnabled = true; Send(m, "OnEnable"); }
            else if (!want && m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable"); }
            if (!m.go.activeInHierarchy)
            {
                invokes.RemoveAll(i => i.target == (object)m);
                foreach (var co in coroutines) if (co.owner == (object)m) co.done = true;
            }
        }

        static bool Live(MonoBehaviour m) => !m.destroyed && m.go != null && m.go.activeInHierarchy;

        internal static void AddInvoke(MonoBehaviour m, string method, float time)
            => invokes.Add(new Invocation { target = m, method = method, due = Time.time + time, frame = frame });

        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!Live(m))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(m, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out var mi)) return mi;
                for (var t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                return methods[(type, name)] = mi;
            }
        }

        // Calls a script message by name if the class has it; exceptions are logged, as Unity does.
        internal static void Send(MonoBehaviour m, string name)
        {
            var mi = Method(m.GetType(), name);
            if (mi == null) return;
            object result = null;
            Safely(() => result = mi.Invoke(m, null));
            if (result is IEnumerator e && name == "Start") StartCoroutine(m, e);
        }

        internal static void Safely(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
