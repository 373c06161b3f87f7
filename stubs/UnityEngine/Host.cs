// Stand-in for Unity's player loop (frame order, messages, scene loads), and the host's own API to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // Not Unity's: how the host builds scenes, steps frames and sends input.
    public static class Host
    {
        public static void RegisterScene(string name, Action build) => Engine.scenes.Add((name, build));
        public static void LoadFirstScene() { Engine.next = 0; Engine.Load(); }
        // go and its children become an asset: never ticked, found or awakened; only its copies live.
        public static void MarkPrefab(GameObject go) { foreach (var g in go.Tree()) g.prefab = true; }
        public static void Step(float seconds) => Engine.Step(seconds);
        public static IEnumerable<GameObject> LiveObjects => Engine.Live();

        public static void Focus(bool hasFocus)
        {
            var bs = Engine.Behaviours();
            foreach (var pass in hasFocus ? new[] { Msg.OnApplicationPause, Msg.OnApplicationFocus } : new[] { Msg.OnApplicationFocus, Msg.OnApplicationPause })
                foreach (var b in bs)
                    if (Engine.Ticks(b)) Engine.Call(b, pass, pass == Msg.OnApplicationFocus ? hasFocus : !hasFocus);
        }

        public static void PointerDown(GameObject go, Vector2 pos) => Pointer<IPointerDownHandler>(go, pos, Vector2.zero, (h, d) => h.OnPointerDown(d));
        public static void PointerUp(GameObject go, Vector2 pos) => Pointer<IPointerUpHandler>(go, pos, Vector2.zero, (h, d) => h.OnPointerUp(d));
        public static void Drag(GameObject go, Vector2 pos, Vector2 delta) => Pointer<IDragHandler>(go, pos, delta, (h, d) => h.OnDrag(d));

        // As the event system does: the first object upwards from go with an enabled handler gets the event.
        static void Pointer<T>(GameObject go, Vector2 pos, Vector2 delta, Action<T, PointerEventData> send)
        {
            var data = new PointerEventData { position = pos, delta = delta };
            for (var t = go.transform; t != null; t = t.parent)
            {
                bool hit = false;
                foreach (var c in t.gameObject.comps.ToArray())
                    if (c is T h && c is Behaviour b && b.isActiveAndEnabled && !Engine.Dead(b)) { send(h, data); hit = true; }
                if (hit) return;
            }
        }
    }

    internal enum Msg
    {
        Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
        OnTriggerEnter, OnTriggerExit, OnCollisionEnter, OnCollisionExit, OnTriggerEnter2D, OnApplicationFocus, OnApplicationPause
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<(float at, GameObject obj)> timed = new List<(float, GameObject)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int active = -1, next = -1;
        internal static AsyncOperation loading;
        internal static bool building, inFixed;
        internal static double time, unscaledTime, fixedAcc;
        internal static float dt, udt;
        internal static int frame;

        internal static List<GameObject> Live()
        {
            var l = new List<GameObject>();
            foreach (var r in roots.ToArray()) if (!r.prefab && !r.destroyed) r.Tree(l);
            return l;
        }

        internal static List<Behaviour> Behaviours()
        {
            var l = new List<Behaviour>();
            foreach (var g in Live()) foreach (var c in g.comps) if (c is Behaviour b) l.Add(b);
            return l;
        }

        internal static bool Dead(Component c) => c.destroyed || c.go.pending;
        internal static bool Ticks(Behaviour b) => b.live && !Dead(b);

        // Brings the behaviours below root in line with their activity: Awake on first activation,
        // then OnEnable / OnDisable; deactivated objects lose their coroutines.
        internal static void Sync(GameObject root)
        {
            if (root.prefab || building || root.destroyed) return;
            foreach (var g in root.Tree())
                foreach (var c in g.comps.ToArray())
                    if (c is Behaviour b && !b.destroyed)
                    {
                        if (!b.awoken && g.activeInHierarchy && !Dead(b)) { b.awoken = true; Call(b, Msg.Awake); }
                        Refresh(b);
                        if (b is MonoBehaviour m && !g.activeInHierarchy) m.StopAllCoroutines();
                    }
        }

        internal static void Refresh(Behaviour b)
        {
            bool want = b.awoken && b.on && !Dead(b) && !b.go.prefab && b.go.activeInHierarchy;
            if (want == b.live) return;
            b.live = want;
            Call(b, want ? Msg.OnEnable : Msg.OnDisable);
        }

        static readonly Dictionary<Type, (MethodInfo m, bool arg)[]> cache = new Dictionary<Type, (MethodInfo, bool)[]>();

        // Sends a message by name (private too, inherited too); an IEnumerator result runs as a coroutine.
        internal static void Call(Behaviour b, Msg msg, object arg = null)
        {
            var type = b.GetType();
            if (!cache.TryGetValue(type, out var ms))
            {
                var names = Enum.GetNames(typeof(Msg));
                ms = new (MethodInfo, bool)[names.Length];
                for (int i = 0; i < names.Length; i++)
                    for (var t = type; t != typeof(Behaviour) && ms[i].Item1 == null; t = t.BaseType)
                        foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            int n = m.GetParameters().Length;
                            if (m.Name == names[i] && n <= (i >= (int)Msg.OnTriggerEnter ? 1 : 0)) { ms[i] = (m, n == 1); break; }
                        }
                cache[type] = ms;
            }
            var (mi, hasArg) = ms[(int)msg];
            if (mi == null) return;
            try
            {
                if (mi.Invoke(b, hasArg ? new[] { arg } : null) is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        // Runs a coroutine on to its next wait; nested enumerators run inside it.
        internal static void Resume(MonoBehaviour b, Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; b.routines.Remove(c); return; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Console.Error.WriteLine(x); c.stack.Clear(); continue; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                if (e.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = e.Current;
                c.frame = frame;
                if (c.wait is WaitForSeconds w) c.until = time + w.seconds - 1e-5;
                return;
            }
        }

        static bool Ready(Coroutine c) => frame > c.frame && c.wait switch
        {
            WaitForSeconds _ => time >= c.until,
            AsyncOperation a => a.isDone,
            _ => true
        };

        internal static void Step(float seconds)
        {
            udt = seconds;
            dt = seconds * Time.timeScale;
            frame++;
            time += dt;
            unscaledTime += seconds;
            fixedAcc += dt;
            // The fixed loop runs as many steps as the scaled time has built up, with no cap.
            // Unity limits the fixed steps of one frame by Time.maximumDeltaTime.
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAcc -= Time.fixedDeltaTime;
                inFixed = true;
                Phase(Msg.FixedUpdate);
                inFixed = false;
                Physics.Step();
            }
            var bs = Phase(Msg.Update);
            foreach (var b in bs)
                if (b is MonoBehaviour m && m.routines.Count > 0 && !Dead(m) && m.go.activeInHierarchy)
                    foreach (var c in m.routines.ToArray())
                        if (!c.done && Ready(c)) Resume(m, c);
            Phase(Msg.LateUpdate);

            foreach (var t in timed.ToArray()) if (t.at <= time) { timed.Remove(t); Object.Destroy(t.obj); }
            while (toDestroy.Count > 0)
            {
                var l = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (var o in l) Kill(o);
            }
            if (next >= 0 && (loading == null || loading.allowSceneActivation && loading.frames-- <= 0)) Load();
        }

        // Start runs once, before the first frame message the behaviour would get.
        static List<Behaviour> Phase(Msg msg)
        {
            var bs = Behaviours();
            foreach (var b in bs) if (!b.started && Ticks(b)) { b.started = true; Call(b, Msg.Start); }
            foreach (var b in bs) if (b.started && Ticks(b)) Call(b, msg);
            return bs;
        }

        /// <summary>
        /// Sends OnDisable to each live behaviour in the tree but no OnDestroy. Unity sends
        /// OnDestroy to every destroyed behaviour after OnDisable, but OnDestroy is not a message
        /// this loop knows.
        /// </summary>
        internal static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            var l = g.Tree();
            foreach (var x in l) x.pending = true;
            foreach (var x in l) foreach (var c in x.comps.ToArray()) if (c is Behaviour b && b.live) { b.live = false; Call(b, Msg.OnDisable); }
            foreach (var x in l)
            {
                x.destroyed = true;
                foreach (var c in x.comps) { c.destroyed = true; if (c is MonoBehaviour m) m.StopAllCoroutines(); }
            }
            var p = g.transform.par;
            if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
        }

        // Destroys every root not kept by DontDestroyOnLoad, builds the scene, then wakes it.
        internal static void Load()
        {
            int i = next;
            var op = loading;
            next = -1;
            loading = null;
            foreach (var r in roots.ToArray()) if (!r.keep && !r.prefab) Kill(r);
            active = i;
            building = true;
            try { scenes[i].build(); }
            finally { building = false; }
            foreach (var r in roots.ToArray()) Sync(r);
            if (op != null) { op.isDone = true; op.progress = 1f; }
        }
    }
}
