// Stand-in for the engine's player loop (shared/STANDIN.md): runs frames of 1/60 s over the scene,
// calling the scripts' messages by name, their Invoke calls, the tweens, trigger overlaps and
// destruction; takes clicks and touches; and reads the start's typed commands (the device and the
// screen). It draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EnginePlayer
    {
        internal class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Touch? nextTouch;

        /// <summary>Game time in seconds; it only advances when frames run.</summary>
        public static double time { get; private set; }

        /// <summary>Runs one frame, in the order shared/STANDIN.md gives.</summary>
        public static void Frame()
        {
            // Each frame adds exactly 1/60 s of game time, however long it really took, unlike
            // Unity, where deltaTime is measured from the real frame time.
            time += Time.deltaTime;
            Input.touch = nextTouch;
            if (nextTouch is Touch t)
                nextTouch = t.phase == TouchPhase.Ended ? (Touch?)null : new Touch { position = t.position, phase = TouchPhase.Stationary };
            var all = Behaviours().ToList();
            foreach (var b in all.Where(b => !b.started && b.awoken && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Only Start and Update are sent here; Unity also sends FixedUpdate and LateUpdate,
            // which this player never calls.
            foreach (var b in all.Where(b => b.started && b.isActiveAndEnabled && !b.destroyed))
                Send(b, "Update");
            RunInvokes();
            DG.Tweening.TweenRunner.Tick(Time.deltaTime);
            Overlaps();
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60);
            for (int i = 0; i < n && !Application.isQuitting; i++) Frame();
        }

        /// <summary>Drops the scene (no script is told) and the player's queues and starts the clock again (between tests).</summary>
        public static void Reset()
        {
            MarkDestroyed(roots.ToList().SelectMany(Objects).ToList());
            roots.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            touching.Clear();
            time = 0;
            nextTouch = null;
            Input.touch = null;
            Application.isQuitting = false;
            Camera.onPostRender = null;
            DG.Tweening.TweenRunner.Clear();
        }

        internal static IEnumerable<GameObject> Objects(Transform t)
        {
            yield return t.owner;
            foreach (var c in t.children.ToList())
                foreach (var o in Objects(c)) yield return o;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            roots.ToList().SelectMany(Objects).SelectMany(o => o.components.OfType<MonoBehaviour>());

        internal static void Activated(GameObject go, Component only = null)
        {
            foreach (var o in Objects(go.transform).Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(c => only == null || c == only).ToList())
                {
                    if (!b.enabled || b.destroyed || !o.activeInHierarchy) continue;
                    if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                    Send(b, "OnEnable");
                }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(Object target, string name, params object[] args)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate) =>
            invokes.Add(new Invocation { target = b, method = method, due = time + delay, rate = rate });

        static void RunInvokes()
        {
            while (true)
            {
                var next = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                if (next.target) Send(next.target, next.method);
                else invokes.Remove(next);
            }
        }

        /// <summary>
        /// Any two enabled Collider2D on different objects whose world rectangles overlap count as
        /// touching, with no check for a Rigidbody2D or a trigger flag, and only OnTriggerEnter2D
        /// is ever sent; Unity needs a Rigidbody2D and a trigger among the pair and also sends
        /// OnTriggerStay2D and OnTriggerExit2D.
        /// </summary>
        static void Overlaps()
        {
            var cols = roots.ToList().SelectMany(Objects).Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var rects = cols.Select(c => c.WorldRect()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (ax0, ay0, ax1, ay1) = rects[i];
                    var (bx0, by0, bx1, by1) = rects[j];
                    if (cols[i].owner != cols[j].owner && ax0 < bx1 && bx0 < ax1 && ay0 < by1 && by0 < ay1) now.Add((cols[i], cols[j]));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                foreach (var m in a.owner.components.OfType<MonoBehaviour>().ToList()) if (m && a && b) Send(m, "OnTriggerEnter2D", b);
                foreach (var m in b.owner.components.OfType<MonoBehaviour>().ToList()) if (m && a && b) Send(m, "OnTriggerEnter2D", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void EndOfFrame()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject go) Kill(go);
                else if (o is Component c && c) { c.destroyed = true; c.owner.components.Remove(c); if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy"); }
            }
            Camera.onPostRender?.Invoke(Camera.main);
        }

        static void MarkDestroyed(List<GameObject> all)
        {
            foreach (var o in all) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            var all = Objects(go.transform).ToList();
            foreach (var o in all)
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Send(b, "OnDestroy");
            MarkDestroyed(all);
            var t = go.transform;
            if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(t);
            invokes.RemoveAll(i => !i.target);
        }

        // ---- the device: pointer events and touches ----

        static void Pointer<T>(GameObject go, Action<T, PointerEventData> send)
        {
            if (!go || !go.activeInHierarchy) { Debug.Log("(not active: " + (go ? go.name : "null") + ")"); return; }
            var data = new PointerEventData(EventSystem.current);
            // The event goes only to the handlers on this object itself, with no raycast and no
            // search up its parents, unlike Unity's EventSystem, which sends it to the first
            // object up the hierarchy that handles it.
            foreach (var h in go.GetComponents<T>()) if (!(h is Behaviour b) || b.enabled) send(h, data);
        }

        public static void Press(GameObject go) { Pointer<IPointerDownHandler>(go, (h, d) => h.OnPointerDown(d)); Frame(); }
        public static void Release(GameObject go) { Pointer<IPointerUpHandler>(go, (h, d) => h.OnPointerUp(d)); Frame(); }

        /// <summary>Pointer down, up and click on the object's handlers, then one frame.</summary>
        public static void Click(GameObject go)
        {
            Pointer<IPointerDownHandler>(go, (h, d) => h.OnPointerDown(d));
            Pointer<IPointerUpHandler>(go, (h, d) => h.OnPointerUp(d));
            Pointer<IPointerClickHandler>(go, (h, d) => h.OnPointerClick(d));
            Frame();
        }

        /// <summary>A touch at screen pixels: Began on the next frame, then held.</summary>
        public static void Touch(float x, float y) { nextTouch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began }; Frame(); }
        public static void Move(float x, float y) { nextTouch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Moved }; Frame(); }
        public static void Lift()
        {
            var p = Input.touch?.position ?? Vector2.zero;
            nextTouch = new Touch { position = p, phase = TouchPhase.Ended };
            Frame();
        }

        /// <summary>The object at a path of names whose first name is a root object or any object in the scene.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split(new[] { '/' }, 2);
            var first = roots.ToList().SelectMany(Objects).FirstOrDefault(o => o.name == parts[0]);
            if (first == null || parts.Length == 1) return first;
            var t = first.transform.Find(parts[1]);
            return t ? t.gameObject : null;
        }

        // ---- the screen ----

        public static void Show(string path, TextWriter output)
        {
            var tops = path == null ? roots.ToList() : new List<Transform> { Find(path)?.transform };
            foreach (var t in tops)
            {
                if (t == null) { output.WriteLine("(nothing at " + path + ")"); continue; }
                Show(t, 0, output);
            }
        }

        static void Show(Transform t, int depth, TextWriter output)
        {
            if (!t.owner.activeSelf) return;
            var what = string.Join(" ", t.owner.components.OfType<IShows>().Select(s => s.Shows()).Where(s => !string.IsNullOrEmpty(s)));
            output.WriteLine(new string(' ', depth * 2) + t.name + " " + t.localPosition + (what.Length > 0 ? " " + what : ""));
            foreach (var c in t.children.ToList()) Show(c, depth + 1, output);
        }

        /// <summary>Reads the start's commands (wait, click, press, release, touch, move, lift, show, quit).</summary>
        public static void RunCommands(TextReader input, TextWriter output)
        {
            string line;
            while (!Application.isQuitting && (line = input.ReadLine()) != null)
            {
                var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0].StartsWith("#")) continue;
                float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
                GameObject At() { var go = Find(w[1]); if (go == null) output.WriteLine("(nothing at " + w[1] + ")"); return go; }
                try
                {
                    switch (w[0])
                    {
                        case "wait": Run(F(1)); break;
                        case "click": { var go = At(); if (go != null) Click(go); break; }
                        case "press": { var go = At(); if (go != null) Press(go); break; }
                        case "release": { var go = At(); if (go != null) Release(go); break; }
                        case "touch": Touch(F(1), F(2)); break;
                        case "move": Move(F(1), F(2)); break;
                        case "lift": Lift(); break;
                        case "show": Show(w.Length > 1 ? w[1] : null, output); break;
                        case "quit": return;
                        default: output.WriteLine("unknown command: " + w[0]); break;
                    }
                }
                catch (Exception e)
                {
                    // As the engine does, a script's exception is logged and the run goes on.
                    Debug.LogError(e);
                }
            }
        }
    }

    /// <summary>What a stand-in component shows on the screen, for `show`.</summary>
    internal interface IShows { string Shows(); }
}
