// Stand-in for the Unity player loop. It keeps the live objects, calls Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable and OnDestroy by name, steps coroutines, copies objects for
// Instantiate and swaps scenes. The host (example/) calls Reset, Frame, BuildAsset and BuildScene;
// the game's scripts never call it directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        internal static bool buildingAsset;
        static int deferDepth;
        static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> dontDestroy = new HashSet<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs once a frame after LateUpdate: the tween stand-ins hook in here.</summary>
        internal static event Action lateTick;

        /// <summary>Runs once a frame after the scripts' Update: physics contacts hook in here.</summary>
        internal static event Action physicsTick;

        /// <summary>Seconds a frame lasts.</summary>
        public const float FrameStep = 1f / 30f;

        /// <summary>Drops every object and timer, so a new run starts from nothing.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) DestroyNow(g);
            roots.Clear();
            dontDestroy.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            lateTick = null;
            physicsTick = null;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            resetActions?.Invoke();
        }

        internal static event Action resetActions;

        internal static void OnReset(Action a) { resetActions += a; }

        public static IEnumerable<GameObject> Roots() { return roots.Where(g => !g.destroyed && !g.isAsset).ToList(); }

        internal static IEnumerable<GameObject> AllGameObjects() { return Roots().SelectMany(g => g.transform.SelfAndDescendants()).Select(t => t.gameObject); }

        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }

        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        /// <summary>Builds a prefab: objects made inside are assets that never wake until copied.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool before = buildingAsset;
            buildingAsset = true;
            try
            {
                GameObject g = build();
                foreach (Transform t in g.transform.SelfAndDescendants()) t.gameObject.isAsset = true;
                roots.Remove(g);
                return g;
            }
            finally { buildingAsset = before; }
        }

        /// <summary>Builds a scene's objects with Awake held back, then wakes them all, as a scene load does.</summary>
        public static void BuildScene(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) foreach (GameObject g in Roots()) Wake(g);
        }

        /// <summary>Destroys every scene object but those kept across loads.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject g in roots.ToList()) if (!g.isAsset && !dontDestroy.Contains(g)) DestroyNow(g);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }

        internal static object Call(object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void Send(GameObject g, string name, object value)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Call(mb, name, value);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (deferDepth == 0 && c.gameObject.activeInHierarchy) WakeOne(mb);
            }
        }

        static void WakeOne(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledValue && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Wake(GameObject g)
        {
            foreach (Transform t in g.transform.SelfAndDescendants())
                if (t.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (!mb.awoken && !mb.destroyed) WakeOne(mb);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (deferDepth > 0) return;
            foreach (Transform t in g.transform.SelfAndDescendants())
            {
                if (t.gameObject.activeInHierarchy != nowActive) continue;
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) WakeOne(mb);
                    else if (mb.awoken)
                    {
                        foreach (Coroutine c in mb.coroutines.ToList()) c.Stop();
                        if (mb.enabledValue) Call(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (deferDepth > 0 || !(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy) return;
            if (b.enabledValue) WakeOne(mb);
            else if (mb.awoken) Call(mb, "OnDisable");
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0f) timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToList())
                    foreach (Component c in t.gameObject.components.ToList()) End(c);
                foreach (Transform t in g.transform.SelfAndDescendants().ToList()) t.gameObject.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
                dontDestroy.Remove(g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                End(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void End(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    if (mb.enabledValue && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                foreach (Coroutine co in mb.coroutines.ToList()) co.Stop();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>Runs one frame of FrameStep seconds.</summary>
        public static void Frame()
        {
            Time.Advance(FrameStep);
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.destroyed || !mb.awoken || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            // Contacts are raised here, after every script's Update. Unity instead runs its
            // physics step, with FixedUpdate and the collision and trigger messages, before Update
            // in a frame.
            physicsTick?.Invoke();
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine c in mb.coroutines.ToList()) c.Tick();
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            lateTick?.Invoke();
            foreach (var kv in timedDestroy.ToList())
                if (kv.Key <= Time.time + 1e-4f) { timedDestroy.Remove(kv); pendingDestroy.Add(kv.Value); }
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            SceneManagement.SceneManager.EndOfFrame();
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            deferDepth++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                foreach (var kv in map.ToList()) if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
                copy.name = src.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { deferDepth--; }
            if (deferDepth == 0) Wake(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            bool before = buildingAsset;
            buildingAsset = false;
            GameObject g = new GameObject(src.name);
            buildingAsset = before;
            g.activeSelfValue = src.activeSelfValue;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
                ComponentAdded(n);
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Runtime).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" && t == typeof(Transform) || f.Name == "_parent") continue;
                    bool serialized = engine || (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
                    if (!serialized || f.IsInitOnly) continue;
                    object v = f.GetValue(src);
                    if (Copyable(f.FieldType, v, engine)) f.SetValue(dst, Remap(v, map, 0));
                }
            }
        }

        static bool Copyable(Type type, object v, bool engine)
        {
            if (v == null || engine) return true;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            // As the inspector, a list is copied only as List<T> itself: a class derived from one is not.
            if (type.IsValueType || type == typeof(string) || v is Object || v is Array || v is IList && v.GetType().IsGenericType || v is Events.UnityEventBase) return true;
            return type.IsSerializable && type.Namespace != null && !type.Namespace.StartsWith("System");
        }

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map, depth + 1));
                return copy;
            }
            if (v is Events.UnityEventBase ev) return ev.CloneFor(x => (Object)Remap(x, map, depth + 1));
            // A struct comes back as it is, so an object reference inside a serialized struct
            // still points at the original's object, whereas Unity remaps such references to the
            // copies. Past four levels of nesting, a serializable class instance is shared with
            // the original instead of copied, while Unity keeps copying nested data to a greater
            // depth.
            if (v.GetType().IsValueType || depth > 4 || !v.GetType().IsSerializable || typeof(Delegate).IsInstanceOfType(v)) return v;
            object shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(shallow, Remap(f.GetValue(v), map, depth + 1));
            return shallow;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float until;
        int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception error) { Debug.LogError(error); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator e && !(cur is CustomYieldInstruction)) { stack.Push(e); continue; }
                waiting = cur;
                frame = Time.frameCount;
                if (cur is WaitForSeconds w) until = Time.time + w.seconds;
                if (!(cur is CustomYieldInstruction c) || c.keepWaiting) return;
            }
        }

        internal void Tick()
        {
            if (done) return;
            object w = waiting;
            bool ready = w is WaitForSeconds ? Time.time + 1e-4f >= until
                : w is Coroutine c ? c.done
                : w is AsyncOperation op ? op.isDone
                : w is CustomYieldInstruction cy ? !cy.keepWaiting
                : Time.frameCount > frame;
            if (!ready) return;
            waiting = null;
            Step();
        }
    }
}
