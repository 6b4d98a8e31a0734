// Stand-in for the Unity engine: the part of it that runs a scene. Fixed frames of 1/60 s, the life cycle
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), Invoke, coroutines, Destroy,
// Instantiate, trigger overlaps of rects, mouse presses and the animators' clip end events. Plus Time,
// Input and WaitForSeconds.
// Written for this project from what the lesson's scripts rely on; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float due;
            internal readonly float repeat;

            internal Invocation(MonoBehaviour owner, string method, float due, float repeat)
            {
                this.owner = owner; this.method = method; this.due = due; this.repeat = repeat;
            }
        }

        internal const float Epsilon = 0.0001f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Exception> errors = new List<Exception>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        private static readonly HashSet<(GameObject, GameObject)> touching3D = new HashSet<(GameObject, GameObject)>();
        private static readonly HashSet<(GameObject, GameObject)> touching2D = new HashSet<(GameObject, GameObject)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static int frame;
        internal static bool quit;
        // While above 0 (a scene being built, a copy being made), new components do not wake.
        private static int asleep = 1;

        // Every object goes, and tests false from then on.
        internal static void Reset()
        {
            foreach (GameObject g in Tree(null, true))
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            roots.Clear(); invokes.Clear(); errors.Clear(); coroutines.Clear(); doomed.Clear();
            touching3D.Clear(); touching2D.Clear();
            frame = 0; quit = false; asleep = 1;
            Input.Release();
        }

        internal static void Begin()
        {
            asleep = 0;
            foreach (GameObject root in roots.ToArray()) Wake(root);
        }

        // ---------- hierarchy ----------

        internal static IEnumerable<GameObject> Tree(GameObject from, bool includeInactive)
        {
            foreach (GameObject root in from is null ? roots.ToArray() : new[] { from })
                foreach (GameObject g in Walk(root, includeInactive)) yield return g;
        }

        private static IEnumerable<GameObject> Walk(GameObject g, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) yield break;
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
                foreach (GameObject o in Walk(child.gameObject, includeInactive)) yield return o;
        }

        // The object and those below it that are active themselves.
        private static IEnumerable<GameObject> Chain(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (GameObject o in Chain(child.gameObject)) yield return o;
        }

        private static MonoBehaviour[] Behaviours() =>
            Tree(null, false).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        // ---------- life cycle ----------

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (asleep > 0) return;
            if (nowActive) { Wake(g); return; }
            foreach (GameObject o in Chain(g))
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (b.awoken && b.enabled) Call(b, "OnDisable");
                    Forget(b, invocations: false);
                }
        }

        internal static void Added(MonoBehaviour b)
        {
            if (asleep == 0 && b.gameObject.activeInHierarchy) WakeOne(b);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (asleep == 0 && b.awoken && b.gameObject.activeInHierarchy) Call(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        private static void Wake(GameObject g)
        {
            foreach (GameObject o in Walk(g, false))
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeInHierarchy) WakeOne(b);
        }

        private static void WakeOne(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        // Messages are found by name, at any access, as the engine finds them.
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                messages[(type, name)] = method;
            }
            int count = method == null ? -1 : method.GetParameters().Length;
            // A message that no method in the class chain has, such as a misspelt Invoke name, or
            // one whose parameter count does not fit, is skipped with no log here, where Unity
            // reports an Invoke it cannot call.
            if (count != 0 && count != args.Length) return;
            try
            {
                method.Invoke(b, count == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, b.GetType().Name + "." + name);
            }
        }

        internal static void Send(GameObject g, string name, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Call(b, name, arg);
        }

        internal static void Report(Exception e, string where)
        {
            errors.Add(e);
            Console.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message);
        }

        private static void Forget(Component c, bool invocations)
        {
            coroutines.RemoveAll(r => r.owner == (object)c);
            if (invocations) invokes.RemoveAll(i => i.owner == (object)c);
        }

        // ---------- Destroy and Instantiate ----------

        internal static void Destroy(Object target, float t) => doomed.Add((target, Time.time + t));

        private static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject g)
            {
                if (g.activeInHierarchy) ActiveChanged(g, false);
                Transform parent = g.transform.parentTransform;
                if (parent is null) roots.Remove(g); else parent.children.Remove(g.transform);
                foreach (GameObject o in Tree(g, true))
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) { c.destroyed = true; Forget(c, invocations: true); }
                }
            }
            else if (target is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                Forget(c, invocations: true);
            }
        }

        // A copy of the object, its components (field by field, references inside the copy pointing into
        // the copy) and its children.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            asleep++;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = parent is null ? original.transform.position : original.transform.localPosition;
            asleep--;
            if (asleep == 0 && copy.activeInHierarchy) Wake(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            map[original] = copy;
            map[original.transform] = copy.transform;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            foreach (Component c in original.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            if (!original.activeSelf) copy.SetActive(false);
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones too, where Unity's
        /// Instantiate copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    f.SetValue(to, value is Object o && map.TryGetValue(o, out Object inCopy) ? inCopy : value);
                }
            }
        }

        // ---------- Invoke and coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.frame = frame + 1;
            // Only WaitForSeconds holds a coroutine past the next frame; any other yielded value,
            // a nested IEnumerator or a Coroutine included, resumes it one frame later, where
            // Unity would wait for the nested routine to finish.
            c.time = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in invokes.OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time + Epsilon) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && frame >= c.frame && Time.time + Epsilon >= c.time) Step(c);
        }

        // ---------- triggers and the mouse ----------

        private static bool Overlap(GameObject a, GameObject b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector2 sa = ((RectTransform)a.transform).sizeDelta, sb = ((RectTransform)b.transform).sizeDelta;
            return Math.Abs(pa.x - pb.x) < (sa.x + sb.x) / 2 && Math.Abs(pa.y - pb.y) < (sa.y + sb.y) / 2;
        }

        internal static bool Holds(GameObject g, Vector3 point)
        {
            Vector3 p = g.transform.position;
            Vector2 size = ((RectTransform)g.transform).sizeDelta;
            return Math.Abs(point.x - p.x) <= size.x / 2 && Math.Abs(point.y - p.y) <= size.y / 2;
        }

        /// <summary>
        /// Any two active objects with an enabled collider of the same kind and overlapping rects
        /// get trigger messages here, once a frame before Update; Unity sends them from its physics
        /// step, and only when one collider is a trigger and one of the pair has a Rigidbody.
        /// </summary>
        private static void Triggers<TCollider>(HashSet<(GameObject, GameObject)> touching, string suffix) where TCollider : Behaviour
        {
            GameObject[] bodies = Tree(null, false).Where(g => g.components.OfType<TCollider>().Any(c => c.enabled)).ToArray();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Length; i++)
                for (int j = i + 1; j < bodies.Length; j++)
                    if (Overlap(bodies[i], bodies[j]))
                        now.Add(bodies[i].id < bodies[j].id ? (bodies[i], bodies[j]) : (bodies[j], bodies[i]));
            foreach ((GameObject a, GameObject b) in touching.Where(p => !now.Contains(p)).ToArray())
            {
                Touch<TCollider>(a, b, "OnTriggerExit" + suffix);
                Touch<TCollider>(b, a, "OnTriggerExit" + suffix);
            }
            foreach ((GameObject a, GameObject b) in now)
            {
                string message = (touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter") + suffix;
                Touch<TCollider>(a, b, message);
                Touch<TCollider>(b, a, message);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Touch<TCollider>(GameObject self, GameObject other, string message) where TCollider : Behaviour
        {
            if (self.activeInHierarchy) Send(self, message, other.components.OfType<TCollider>().FirstOrDefault());
        }

        /// <summary>
        /// The pick is the last object in hierarchy order whose rect holds the mouse point, with no
        /// camera raycast, so depth and distance play no part as they do in Unity.
        /// </summary>
        private static void MouseDown()
        {
            GameObject hit = Tree(null, false)
                .Where(g => g.components.Any(c => (c is Collider || c is Collider2D) && ((Behaviour)c).enabled) && Holds(g, Input.mousePosition))
                .LastOrDefault();
            if (hit) Send(hit, "OnMouseDown", null);
        }

        // ---------- one frame ----------

        internal static void Frame(Action input)
        {
            for (int round = 0; round < 10; round++)
            {
                MonoBehaviour[] fresh = Behaviours().Where(b => !b.started && b.enabled).ToArray();
                if (fresh.Length == 0) break;
                foreach (MonoBehaviour b in fresh)
                    if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            }

            Triggers<Collider>(touching3D, "");
            Triggers<Collider2D>(touching2D, "2D");

            if (Input.GetMouseButtonDown(0)) MouseDown();
            try { input?.Invoke(); }
            catch (Exception e) { Report(e, "input"); }

            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (Animator a in Tree(null, false).SelectMany(g => g.components.OfType<Animator>()).ToArray())
                if (a.enabled) a.Advance();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "LateUpdate");

            foreach ((Object target, float due) in doomed.ToArray())
                if (due <= Time.time + Epsilon) { doomed.Remove((target, due)); DestroyNow(target); }
            frame++;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float time;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public const float FrameLength = 1f / 60;

        public static float time => Engine.frame * FrameLength;

        /// <summary>
        /// deltaTime is always the fixed frame length, and time is the frame count times that
        /// length, so neither follows the wall clock as in Unity.
        /// </summary>
        public static float deltaTime => FrameLength;
    }

    public enum KeyCode { None, Space }

    public static class Input
    {
        internal static bool buttonDown, buttonHeld, spaceDown;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 and only the Space key ever read as pressed; KeyCode has just these two
        /// members.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;

        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && spaceDown;

        internal static void Release() { buttonDown = buttonHeld = spaceDown = false; }
    }
}
