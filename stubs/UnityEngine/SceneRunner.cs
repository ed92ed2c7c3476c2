// Headless stand-in for the game engine's player loop: scene loading, life-cycle messages and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneRunner
    {
        public static float FixedStep = 0.02f;
        public static readonly List<string> Errors = new List<string>();
        public static IEnumerable<GameObject> Objects => Live().ToList();

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> order = new List<string>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static bool loading = true;
        internal static string pendingLevel;
        internal static int frame, fixedCount;
        internal static double time, fixedTime;
        internal static bool inStep;
        internal static Phase phase;

        public static void Register(string scene, Action build)
        {
            if (!scenes.ContainsKey(scene)) order.Add(scene);
            scenes[scene] = build;
        }
        internal static bool HasScene(string scene) => scenes.ContainsKey(scene);

        public static void Load(string scene)
        {
            if (!scenes.TryGetValue(scene, out var build)) throw new ArgumentException("Scene '" + scene + "' is not registered.");
            pendingLevel = null;
            loading = true;
            foreach (var g in Live().Where(g => g._transform._parent == null && !g._keep).ToList()) DestroyNow(g);
            destroyQueue.RemoveAll(e => Object.IsNull(e.Key));
            Compact();
            Application.loadedLevelName = scene;
            Application.loadedLevel = order.IndexOf(scene);
            Time.LevelLoaded();
            try { build(); }
            finally { loading = false; }
            foreach (var g in Live().Where(g => g._transform._parent == null).ToList()) Refresh(g);
            foreach (var b in behaviours.ToList())
                if (b._live && !b._destroyed)
                    foreach (var mi in Methods(b.GetType(), "OnLevelWasLoaded"))
                        if (mi.GetParameters().Length == 1) { Call(b, mi, new object[] { Application.loadedLevel }); break; }
        }

        /// <summary>
        /// Each step is one frame of exactly FixedStep unscaled seconds, however long it really
        /// took, where the engine's frame length follows the clock; FixedUpdate then runs as often
        /// as fixedDeltaTime fits into the time gained, so 0.02 against 0.02 gives one call per
        /// frame.
        /// </summary>
        public static void Step()
        {
            inStep = true;
            try
            {
                frame++;
                Time.Advance(FixedStep);
                time += FixedStep * Time.timeScale;
                RunStarts();
                phase = Phase.Fixed;
                float dt = Time.deltaTime;
                while (fixedTime + Time.fixedDeltaTime <= time + 1e-7)
                {
                    fixedTime += Time.fixedDeltaTime;
                    fixedCount++;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Each("FixedUpdate");
                    Coroutines.Resume(Phase.Fixed);
                }
                Time.deltaTime = dt;
                RunStarts();
                phase = Phase.Update;
                Each("Update");
                Coroutines.RunInvokes();
                Coroutines.Resume(Phase.Update);
                Each("LateUpdate");
                Event.UpdateFromInput();
                Each("OnGUI");
                phase = Phase.End;
                Coroutines.Resume(Phase.End);
                foreach (var e in destroyQueue.ToList())
                    if (e.Value <= time + 1e-5) { destroyQueue.Remove(e); if (!Object.IsNull(e.Key)) DestroyNow(e.Key); }
                Compact();
                if (pendingLevel != null) Load(pendingLevel);
            }
            finally { inStep = false; }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FixedStep));
            for (int i = 0; i < n; i++) Step();
        }

        public static void MakePrefab(GameObject go)
        {
            if (go._transform._parent != null) { go._transform._parent._children.Remove(go._transform); go._transform._parent = null; }
            foreach (var g in go.Tree(true))
            {
                g._isAsset = true;
                objects.Remove(g);
                foreach (var c in g._comps) if (c is MonoBehaviour m) behaviours.Remove(m);
            }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g._destroyed);
        internal static void AddObject(GameObject g) => objects.Add(g);
        internal static void AddBehaviour(MonoBehaviour m) => behaviours.Add(m);
        static void Compact()
        {
            objects.RemoveAll(g => g._destroyed);
            behaviours.RemoveAll(b => b._destroyed);
        }

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (!b._live || !b._started || b._destroyed) continue;
                var mi = Message(b, message);
                if (mi != null) Call(b, mi, null);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = behaviours.Where(b => b._live && !b._started && !b._destroyed).ToArray();
                if (todo.Length == 0) return;
                foreach (var b in todo)
                {
                    if (!b._live || b._started || b._destroyed) continue;
                    b._started = true;
                    var mi = Message(b, "Start");
                    if (mi != null && Call(b, mi, null) is IEnumerator e) b.StartCoroutine(e);
                }
            }
        }

        // Awake / OnEnable / OnDisable for every behaviour under g, following its active state.
        internal static void Refresh(GameObject g)
        {
            if (g == null || g._isAsset || loading) return;
            bool act = g.activeInHierarchy;
            foreach (var c in g._comps.ToArray())
                if (c is MonoBehaviour m) Sync(m, act);
            foreach (var ch in g._transform._children.ToArray()) Refresh(ch.go);
        }
        internal static void RefreshOne(MonoBehaviour m)
        {
            if (m.go == null || m.go._isAsset || loading) return;
            Sync(m, m.go.activeInHierarchy);
        }
        static void Sync(MonoBehaviour m, bool act)
        {
            if (m._destroyed) return;
            if (!act) foreach (var c in m._coroutines.ToArray()) Coroutines.Stop(c);
            if (act && !m._awoken)
            {
                m._awoken = true;
                var aw = Message(m, "Awake");
                if (aw != null) Call(m, aw, null);
                if (m._destroyed) return;
                act = m.go.activeInHierarchy;
            }
            bool live = act && m._enabled && m._awoken;
            if (live == m._live) return;
            m._live = live;
            var mi = Message(m, live ? "OnEnable" : "OnDisable");
            if (mi != null) Call(m, mi, null);
        }
        internal static void Activate(GameObject root) => Refresh(root);

        internal static void QueueDestroy(Object o, float t) => destroyQueue.Add(new KeyValuePair<Object, double>(o, time + t));

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                var tree = g.Tree(true).ToList();
                foreach (var x in tree) foreach (var c in x._comps.ToArray()) if (c is MonoBehaviour m && m._live) { m._live = false; CallMessage(m, "OnDisable"); }
                foreach (var x in tree)
                {
                    foreach (var c in x._comps.ToArray()) Kill(c);
                    x._destroyed = true;
                    x.OnDestroyed();
                }
                var p = g._transform._parent;
                if (p != null) p._children.Remove(g._transform);
            }
            else if (o is Transform) LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && m._live) { m._live = false; CallMessage(m, "OnDisable"); }
                Kill(c);
                c.go._comps.Remove(c);
            }
            else { o._destroyed = true; o.OnDestroyed(); }
        }
        static void Kill(Component c)
        {
            if (c._destroyed) return;
            if (c is MonoBehaviour m)
            {
                foreach (var co in m._coroutines.ToArray()) Coroutines.Stop(co);
                Coroutines.CancelInvoke(m, null);
                if (m._awoken) CallMessage(m, "OnDestroy");
            }
            c._destroyed = true;
            c.OnDestroyed();
        }

        // Message methods by name, any visibility, most derived class first.
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var r)) return r;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == mi.GetBaseDefinition())) list.Add(mi);
            return cache[(type, name)] = list.ToArray();
        }
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Message(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!messages.TryGetValue(key, out var mi))
                messages[key] = mi = Methods(key.Item1, name).FirstOrDefault(m => m.GetParameters().Length == 0);
            return mi;
        }
        static void CallMessage(MonoBehaviour b, string name) { var mi = Message(b, name); if (mi != null) Call(b, mi, null); }

        internal static object Call(MonoBehaviour target, MethodInfo mi, object[] args)
        {
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex, target, mi.Name); }
            catch (Exception ex) { Report(ex, target, mi.Name); }
            return null;
        }
        /// <summary>
        /// A message that throws is caught here and logged as one error string naming the type,
        /// method and object, and is also kept in Errors, where the engine logs such an exception
        /// as an exception entry.
        /// </summary>
        internal static void Report(Exception ex, Object target, string where)
        {
            LogError(ex.GetType().Name + ": " + ex.Message + " (in " + target?.GetType().Name + "." + where + " on '" + target?.name + "')\n" + ex.StackTrace);
        }
        internal static void LogError(string message)
        {
            Errors.Add(message);
            Debug.LogError(message);
        }
    }
}
