// Stand-in for Unity's player loop: the host (player/tests) builds scenes, steps frames and sends app events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float rate;
        }

        public static readonly List<SceneDefinition> BuildList = new List<SceneDefinition>();
        public static bool QuitRequested { get; set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(Object obj, double at)> delayedDestroys = new List<(Object, double)>();
        internal static readonly List<SceneLoad> pendingLoads = new List<SceneLoad>();
        internal static long serialCounter;
        internal static int defer;
        static double fixedAccumulator;
        static long fixedSteps;

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.tf.parent == null) DestroyNow(go);
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            delayedDestroys.Clear();
            pendingLoads.Clear();
            defer = 0;
            fixedAccumulator = 0;
            fixedSteps = 0;
            QuitRequested = false;
            Time.Reset();
            SceneManager.Reset();
            Resources.cache.Clear();
            PlayerPrefs.Drop();
            Physics.Reset();
            Input.SetTouches();
            Input.EndFrame();
            Input.EndFrame();
        }

        public static void Boot()
        {
            var inits = Assemblies().SelectMany(SafeTypes).SelectMany(t => t.GetMethods(All))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.a != null && x.m.IsStatic && x.m.GetParameters().Length == 0).ToList();
            // All phases before AfterSceneLoad run here together in reflection order; Unity runs
            // SubsystemRegistration, AfterAssembliesLoaded, BeforeSplashScreen and BeforeSceneLoad
            // methods as separate phases in that order.
            foreach (var x in inits.Where(x => x.a.loadType != RuntimeInitializeLoadType.AfterSceneLoad)) Call(null, x.m, null);
            SceneManager.Load(0);
            foreach (var x in inits.Where(x => x.a.loadType == RuntimeInitializeLoadType.AfterSceneLoad)) Call(null, x.m, null);
        }

        public static void Run(float seconds)
        {
            for (int n = Mathf.RoundToInt(seconds * 60f); n > 0; n--) Step();
        }

        public static void Step()
        {
            Time.frames++;
            Time.delta = Time.FrameTime * Time.scale;
            Time.timeD += Time.delta;
            Time.unscaledTimeD += Time.FrameTime;
            RunStarts();
            for (fixedAccumulator += Time.delta; fixedAccumulator >= Time.fixedDeltaTime - 1e-6; fixedAccumulator -= Time.fixedDeltaTime)
            {
                Time.fixedTimeD += Time.fixedDeltaTime;
                fixedSteps++;
                Time.inFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate");
                    // WaitForFixedUpdate coroutines resume before Physics.Step in each fixed step,
                    // whereas Unity resumes them after the physics update and its trigger and
                    // collision messages.
                    RunCoroutines(2);
                    Physics.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(0);
            Broadcast("LateUpdate");
            RunCoroutines(1);
            foreach (var d in delayedDestroys.Where(d => d.at <= Time.timeD + 1e-6).ToList())
            {
                delayedDestroys.Remove(d);
                Object.Destroy(d.obj);
            }
            while (pendingDestroys.Count > 0)
            {
                var o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
            foreach (var op in pendingLoads.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                pendingLoads.Remove(op);
                SceneManager.Load(op.index);
                op.Finish();
            }
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
        }

        public static void Fill(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            var known = go == null ? new List<Component>() : go.transform.root.gameObject.Tree().SelectMany(g => g.components).ToList();
            defer++;
            try
            {
                if (go == null) Serial.FillFields(target, null, known, new HashSet<Type>(), 0);
                else Serial.FillAll(go.Tree().ToList(), known);
            }
            finally { defer--; }
            if (go != null) SyncTree(go);
        }

        public static void ApplicationPause(bool paused) => BroadcastAll("OnApplicationPause", paused);

        public static void ApplicationQuit()
        {
            BroadcastAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static T Root<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

        /// <summary>A prefab asset: an object tree outside every scene that Instantiate clones.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var prefab = new GameObject(name, components) { template = true };
            Fill(prefab);
            return prefab;
        }

        public static void Set(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, All & ~BindingFlags.Static);
                if (f != null) { f.SetValue(target, value); return; }
                var p = t.GetProperty(field, All & ~BindingFlags.Static);
                if (p?.SetMethod != null) { p.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        internal static IEnumerable<Assembly> Assemblies()
        {
            var seen = AppDomain.CurrentDomain.GetAssemblies().ToList();
            foreach (var a in seen.ToArray())
                foreach (var r in a.GetReferencedAssemblies())
                    if (!r.Name.StartsWith("System") && !r.Name.StartsWith("Microsoft") && seen.All(s => s.GetName().Name != r.Name))
                        try { seen.Add(Assembly.Load(r)); } catch (Exception) { }
            var engine = typeof(Object).Assembly;
            return seen.Where(a => !a.IsDynamic && (a == engine || a.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name)));
        }

        internal static Type[] SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(All & ~BindingFlags.Static).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return methodCache[(type, name)] = m;
        }

        internal static bool Send(Object target, string message, object arg = null)
        {
            var m = FindMethod(target.GetType(), message);
            if (m == null) return false;
            object result = Call(target, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            // Any message whose method returns IEnumerator becomes a coroutine here, Awake and
            // Update included; Unity runs Start this way but not Awake or Update.
            if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
            return true;
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.onEnabled && b.started && !b.destroyed) Send(b, message);
        }

        internal static void BroadcastAll(string message, object arg)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.go.activeInHierarchy) Send(b, message, arg);
        }

        static void RunStarts()
        {
            foreach (var b in behaviours.ToArray())
                if (b.onEnabled && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        internal static void SyncTree(GameObject go)
        {
            if (defer > 0) return;
            foreach (var g in go.Tree()) SyncObject(g);
        }

        internal static void SyncObject(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b) Sync(b);
        }

        internal static void Sync(MonoBehaviour b)
        {
            if (defer > 0 || b.destroyed) return;
            if (b.go.activeInHierarchy)
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.isEnabled && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) { b.onEnabled = true; Send(b, "OnEnable"); }
                else if (!b.isEnabled && b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
            }
            else
            {
                if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                StopCoroutines(c => c.owner == b);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject go)
            {
                var tree = go.Tree().ToList();
                var mbs = tree.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
                foreach (var b in mbs) if (b.onEnabled && !b.destroyed) { b.onEnabled = false; Send(b, "OnDisable"); }
                foreach (var b in mbs) if (b.awoken && !b.destroyed) Send(b, "OnDestroy");
                go.tf.parentT?.children.Remove(go.tf);
                go.tf.parentT = null;
                foreach (var g in tree)
                {
                    foreach (var c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored; Unity logs an error that the
                // Transform component can't be destroyed.
                if (c is Transform) return;
                if (c is MonoBehaviour b)
                {
                    if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                StopCoroutines(x => x.owner == b);
                invokes.RemoveAll(i => i.owner == b);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines) if (!c.done && match(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.waitFrame = Time.frames;
                c.waitFixed = fixedSteps;
                c.waitInEnd = phase == 1;
                if (y is WaitForSeconds w) c.waitUntil = Time.timeD + w.seconds;
                return;
            }
        }

        static int phase;

        static bool Ready(Coroutine c, int p)
        {
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return p == 1 && (Time.frames > c.waitFrame || !c.waitInEnd);
                case WaitForFixedUpdate _: return p == 2 && fixedSteps > c.waitFixed;
                case WaitForSeconds _: return p == 0 && Time.frames > c.waitFrame && Time.timeD >= c.waitUntil - 1e-6;
                case Coroutine other: return p == 0 && Time.frames > c.waitFrame && other.done;
                case AsyncOperation op: return p == 0 && Time.frames > c.waitFrame && op.isDone;
                default: return p == 0 && Time.frames > c.waitFrame;
            }
        }

        static void RunCoroutines(int p)
        {
            phase = p;
            foreach (var c in coroutines.ToArray())
                if (!c.done && Ready(c, p)) Advance(c);
            phase = 0;
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.timeD + 1e-6 || !invokes.Contains(i)) continue;
                if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
                // A method that isn't found is skipped without a message, since Send just returns
                // false; Unity logs that the invoked method couldn't be called.
                Send(i.owner, i.method);
            }
        }
    }
}
