// Stands in for the Unity engine: the frame loop, Unity messages, coroutines, invokes, destruction, cloning, first-use creation, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int readyFrame;
        internal bool done;
    }

    public static class Time
    {
        internal static float frameTime, frameDelta;
        internal static bool inFixed;
        /// <summary>
        /// Reads the frame time even inside fixed steps, while Unity returns the fixed-step time
        /// there.
        /// </summary>
        public static float time { get { return frameTime; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        /// <summary>
        /// Always 0.02 and the setter is ignored, while Unity lets the fixed step be changed.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } set { } }
        public static float realtimeSinceStartup { get { return Runtime.Now; } }
    }

    /// <summary>
    /// Only these two keys exist here; Unity's KeyCode lists every key and button.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static readonly bool[] held = new bool[3];
        internal static readonly HashSet<int> downNow = new HashSet<int>(), upNow = new HashSet<int>(), downNext = new HashSet<int>(), upNext = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return button >= 0 && button < held.Length && held[button]; }
        public static bool GetMouseButtonDown(int button) { return downNow.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return upNow.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }

        internal static void BeginFrame()
        {
            downNow.UnionWith(downNext); upNow.UnionWith(upNext); keysNow.UnionWith(keysNext);
            downNext.Clear(); upNext.Clear(); keysNext.Clear();
        }
        internal static void EndFrame() { downNow.Clear(); upNow.Clear(); keysNow.Clear(); }
        internal static void Clear() { EndFrame(); downNext.Clear(); upNext.Clear(); keysNext.Clear(); Array.Clear(held, 0, held.Length); mouse = Vector3.zero; }
    }

    internal sealed class InvokeEntry
    {
        public MonoBehaviour owner; public string name; public float at, repeat; public bool cancelled;
    }

    internal sealed class Messages
    {
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnTriggerEnter2D, OnTriggerEnter;
    }

    internal static class Runtime
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, SceneRoot[]> scenes = new Dictionary<string, SceneRoot[]>();
        internal static readonly Dictionary<string, int> arrays = new Dictionary<string, int>();
        internal static readonly HashSet<long> touching = new HashSet<long>();
        internal static string activeScene = "", pendingScene;
        internal static bool inFrame, suspended;
        internal static int frameCount;
        static float lastTime, fixedAcc;
        static Stopwatch clock = Stopwatch.StartNew();
        const int MaxDepth = 4;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static float Now { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine(e.ToString());
        }
        internal static void Error(string message) { Console.Error.WriteLine(message); }

        // ---- messages -------------------------------------------------------------------------
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        // A method by name, public or not, declared in the class or a base class; argc -1 prefers one argument, then none.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + argc;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToList();
                if (argc >= 0) found = candidates.FirstOrDefault(m => m.GetParameters().Length == argc);
                else found = candidates.FirstOrDefault(m => m.GetParameters().Length == 1) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            methodCache[key] = found;
            return found;
        }

        static Messages MessagesOf(Type t)
        {
            Messages m;
            if (messageCache.TryGetValue(t, out m)) return m;
            m = new Messages
            {
                Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
                Update = FindMethod(t, "Update", 0), FixedUpdate = FindMethod(t, "FixedUpdate", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
                OnDisable = FindMethod(t, "OnDisable", 0), OnDestroy = FindMethod(t, "OnDestroy", 0), OnTriggerEnter2D = FindMethod(t, "OnTriggerEnter2D", 1),
                OnTriggerEnter = FindMethod(t, "OnTriggerEnter", 1),
            };
            messageCache[t] = m;
            return m;
        }

        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args.Length == 0 ? null : args); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), methodName, hasValue ? -1 : 0);
                if (m == null) continue;
                received = true;
                Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            }
            if (!received) Error("SendMessage " + methodName + " has no receiver!");
        }

        // Awake when the object is first active, then OnEnable/OnDisable as active-and-enabled changes.
        internal static void UpdateState(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go == null || suspended) return;
            bool act = mb.go.activeInHierarchy;
            Messages m = MessagesOf(mb.GetType());
            if (act && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, m.Awake);
                if (mb.destroyed) return;
                act = mb.go.activeInHierarchy;
            }
            bool want = act && mb.enabledFlag;
            if (want != mb.live)
            {
                mb.live = want;
                Call(mb, want ? m.OnEnable : m.OnDisable);
            }
            if (!act) StopCoroutines(mb, c => true);
        }

        internal static void Propagate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) UpdateState(mb);
            foreach (Transform t in go.transform.children.ToArray()) if (t.go.activeSelf) Propagate(t.go);
        }

        // ---- objects ----------------------------------------------------------------------------
        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            var stack = new Stack<GameObject>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].go);
            }
        }

        // Like Unity, a component whose class has no parameterless constructor is made without one.
        static Component New(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            return (Component)Activator.CreateInstance(type, true);
        }

        internal static Component AddComponent(GameObject go, Type type, int depth, List<Type> path)
        {
            Component c;
            try { c = New(type); }
            catch (Exception e) { Report(e); return null; }
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (type.Assembly != engine)
            {
                var p = path == null ? new List<Type>() : new List<Type>(path);
                p.Add(type);
                Populate(c, depth, p);
            }
            if (c is MonoBehaviour mb2) UpdateState(mb2);
            return c;
        }

        internal static object GetOrAdd(GameObject go, Type type)
        {
            if (type == typeof(GameObject)) return go;
            foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            return AddComponent(go, type, 0, null);
        }

        internal static object InChildren(GameObject go, Type type)
        {
            var found = new List<object>();
            CollectInChildren(go, type, false, found);
            return found.Count > 0 ? found[0] : GetOrAdd(go, type);
        }

        internal static void CollectInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> into)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
            foreach (Transform t in go.transform.children) CollectInChildren(t.go, type, includeInactive, into);
        }

        // First-use creation (DESIGN "Scenes" rule 1): null serialized fields of engine-object types get a child named after
        // the field carrying that component; art gets blank placeholders; arrays get the scene table's length.
        static void Populate(Component c, int depth, List<Type> path)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == engine) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (ft == typeof(string)) { if (value == null) f.SetValue(c, ""); continue; }
                if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    int length;
                    Type et = ft.GetElementType();
                    if ((arrays.TryGetValue(c.GetType().Name + "." + f.Name, out length) || arrays.TryGetValue(f.DeclaringType.Name + "." + f.Name, out length))
                        && (value == null || ((Array)value).Length == 0))
                    {
                        Array a = Array.CreateInstance(et, length);
                        for (int i = 0; i < length; i++) { object v = Make(c.go, et, f.Name + i, depth, path); if (v != null) a.SetValue(v, i); }
                        f.SetValue(c, a);
                    }
                    else if (value == null) f.SetValue(c, Array.CreateInstance(et, 0));
                    continue;
                }
                if (value != null) continue;
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                // Unity leaves an unassigned object reference null; here a child named after the
                // field is built to hold it, unless MaxDepth is reached or its type is already on
                // the path, so A holding B holding A stops at the second A.
                object made = Make(c.go, ft, f.Name, depth, path);
                if (made != null) f.SetValue(c, made);
            }
        }

        static object Make(GameObject parent, Type t, string name, int depth, List<Type> path)
        {
            if (t == typeof(Sprite)) return new Sprite { name = name };
            if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            bool component = typeof(Component).IsAssignableFrom(t);
            if (t != typeof(GameObject) && !component) return null;
            if (depth >= MaxDepth || path.Contains(t)) return null;
            if (component && t != typeof(Transform) && (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))) return null;
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            if (t == typeof(GameObject)) return child;
            if (t == typeof(Transform)) return child.transform;
            return AddComponent(child, t, depth + 1, path);
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static bool IsEngineBase(Type t) { return t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Object); }

        // Fields Unity would serialize (public or [SerializeField]); for the engine's own stand-in types, all their fields.
        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    #pragma warning disable SYSLIB0050
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
                    if (f.DeclaringType.Assembly == engine ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        list.Add(f);
                }
            fieldCache[type] = list;
            return list;
        }

        // ---- Instantiate ------------------------------------------------------------------------
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            // Objects without a GameObject are copied field by field here, so arrays and lists
            // stay shared with the original and the name gets no "(Clone)"; Unity's copy goes
            // through serialization and appends that suffix.
            if (src == null) { Object copy = original.ShallowCopy(); copy.name = original.name; return copy; }
            var map = new Dictionary<Object, Object>();
            bool wasSuspended = suspended;
            suspended = true;
            GameObject root;
            try { root = CloneInto(src, parent, place, position, rotation, map); }
            finally { suspended = wasSuspended; }
            Propagate(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneInto(GameObject src, Transform parent, bool place, Vector3 position, Quaternion rotation, Dictionary<Object, Object> map)
        {
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            else root.transform.localPosition = src.transform.position;
            foreach (var pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                var to = (Component)pair.Value;
                if (from is Behaviour fb) ((Behaviour)to).enabledFlag = fb.enabledFlag;
                foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
            }
            if (place) { root.transform.position = position; root.transform.localRotation = rotation; }
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) go.SetActive(false);
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n;
                try { n = New(c.GetType()); }
                catch (Exception e) { Report(e); continue; }
                n.go = go;
                go.components.Add(n);
                if (n is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = n;
            }
            foreach (Transform t in src.transform.children)
            {
                if (t.go.destroyed) continue;
                CloneTree(t.go, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (v is Object o) return map.TryGetValue(o, out mapped) ? mapped : v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return v;
        }

        // ---- destruction and scenes ---------------------------------------------------------------
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, MessagesOf(mb.GetType()).OnDisable); }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, MessagesOf(mb.GetType()).OnDestroy);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Transform) Error("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, MessagesOf(mb.GetType()).OnDisable); }
                    if (mb.awoken) Call(mb, MessagesOf(mb.GetType()).OnDestroy);
                }
                Forget(c);
                if (c.go != null) c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.go, into);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.live = false;
                behaviours.Remove(mb);
                StopCoroutines(mb, x => true);
                CancelInvokes(mb, null);
            }
        }

        internal static void LoadScene(string name)
        {
            if (inFrame) { pendingScene = name; return; }
            foreach (GameObject go in roots.ToArray()) if (!go.dontDestroy) DestroyNow(go);
            activeScene = name;
            SceneRoot[] table;
            // A name missing from the table still unloads the old scene, already destroyed above,
            // and leaves an empty one active; Unity logs an error and keeps the current scene.
            if (!scenes.TryGetValue(name, out table))
            {
                Error("Scene '" + name + "' is not in the scene table; it is built empty.");
                table = new SceneRoot[0];
            }
            // Like a scene file: every object is made first, then Awake/OnEnable run.
            suspended = true;
            var made = new List<GameObject>();
            try
            {
                foreach (SceneRoot r in table)
                {
                    var go = new GameObject(r.name);
                    made.Add(go);
                    foreach (Type t in r.components) AddComponent(go, t, 0, null);
                }
            }
            finally { suspended = false; }
            foreach (GameObject go in made) if (!go.destroyed) Propagate(go);
        }

        // ---- coroutines ---------------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.go != null && !owner.go.activeInHierarchy && !suspended)
            {
                Error("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator e2 && !(y is CustomYieldInstruction)) { c.stack.Push(e2); continue; }
                c.wait = y;
                c.readyFrame = frameCount + 1;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || frameCount < c.readyFrame) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
            if (c.wait is Coroutine other) return other.done;
            if (c.wait is AsyncOperation op) return op.isDone;
            if (c.wait is CustomYieldInstruction cy)
            {
                try { return !cy.keepWaiting; }
                catch (Exception e) { Report(e); return true; }
            }
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c, endOfFrame)) Step(c);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
        }

        // ---- invokes ------------------------------------------------------------------------------
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            if (owner.destroyed) return;
            invokes.Add(new InvokeEntry { owner = owner, name = name, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in invokes) if (e.owner == (object)owner && (name == null || e.name == name)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Any(e => !e.cancelled && e.owner == (object)owner && e.name == name);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.destroyed || Time.time < e.at) continue;
                if (e.repeat > 0) e.at = Math.Max(e.at + e.repeat, Time.time); else e.cancelled = true;
                MethodInfo m = FindMethod(e.owner.GetType(), e.name, 0);
                if (m == null) Error("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                else Call(e.owner, m);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- triggers -----------------------------------------------------------------------------
        internal static int colliders2D;

        // Each pair of enabled colliders on active objects that starts to overlap gets OnTriggerEnter2D (circles) or
        // OnTriggerEnter (boxes) on both objects, once until they part.
        static void Triggers()
        {
            // Only enter messages exist here; Unity also sends stay and exit messages for touching
            // and parting pairs.
            var now = new HashSet<long>();
            if (colliders2D > 0)
            {
                var live = new List<Collider2D>();
                foreach (GameObject go in AllObjects(false))
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabledFlag && !col.destroyed) live.Add(col);
                // Any two overlapping circles get messages here, with no check for a trigger flag
                // or a rigidbody; Unity sends trigger messages only when one collider is a trigger
                // and one of the pair has a rigidbody.
                for (int i = 0; i < live.Count; i++)
                    for (int j = i + 1; j < live.Count; j++)
                    {
                        Collider2D a = live[i], b = live[j];
                        if (a.go == b.go) continue;
                        // Radius and offset are used unscaled and unrotated, unlike Unity, which
                        // applies the transform. Worked: centres 1 apart with radii 0.5 and 0.5
                        // give r*r = 1, and 1 > 1 is false, so touching circles count as
                        // overlapping.
                        Vector2 pa = (Vector2)a.transform.position + a.offset, pb = (Vector2)b.transform.position + b.offset;
                        float dx = pa.x - pb.x, dy = pa.y - pb.y, r = a.radius + b.radius;
                        if (dx * dx + dy * dy > r * r) continue;
                        if (Entered(now, a, b)) { SendTrigger(a.go, b, "OnTriggerEnter2D"); SendTrigger(b.go, a, "OnTriggerEnter2D"); }
                    }
            }
            // Boxes are checked only while a live behaviour listens for OnTriggerEnter.
            if (behaviours.Exists(mb => mb.live && MessagesOf(mb.GetType()).OnTriggerEnter != null))
            {
                var boxes = new List<BoxCollider>();
                var centres = new List<Vector3>();
                foreach (GameObject go in AllObjects(false))
                    foreach (Component c in go.components)
                        if (c is BoxCollider box && box.enabled && !box.destroyed) { boxes.Add(box); centres.Add(box.transform.TransformPoint(box.center)); }
                for (int i = 0; i < boxes.Count; i++)
                    for (int j = i + 1; j < boxes.Count; j++)
                    {
                        BoxCollider a = boxes[i], b = boxes[j];
                        if (a.go == b.go) continue;
                        // Boxes are tested axis-aligned with unscaled size, ignoring the rotation
                        // and scale Unity applies. Worked: sizes 2 and 2 give s.x = 2, so centres
                        // up to 2 apart on each axis overlap.
                        Vector3 d = centres[i] - centres[j], s = (a.size + b.size) * 0.5f;
                        if (Math.Abs(d.x) > s.x || Math.Abs(d.y) > s.y || Math.Abs(d.z) > s.z) continue;
                        if (Entered(now, a, b)) { SendTrigger(a.go, b, "OnTriggerEnter"); SendTrigger(b.go, a, "OnTriggerEnter"); }
                    }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Entered(HashSet<long> now, Object a, Object b)
        {
            long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
            now.Add(key);
            return !touching.Contains(key);
        }

        static void SendTrigger(GameObject go, Object other, string message)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.live)
                {
                    Messages m = MessagesOf(mb.GetType());
                    Call(mb, message == "OnTriggerEnter" ? m.OnTriggerEnter : m.OnTriggerEnter2D, other);
                }
        }

        // ---- the frame ----------------------------------------------------------------------------
        internal static void Frame()
        {
            if (inFrame) return;
            inFrame = true;
            try { FrameBody(); }
            finally { inFrame = false; }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        static void FrameBody()
        {
            frameCount++;
            float t = Now;
            Time.frameDelta = Math.Min(t - lastTime, 1f / 3f);
            lastTime = t;
            // Time.time follows the wall clock, so after a long hitch it jumps by the full gap
            // while deltaTime is capped at a third of a second; Unity advances Time.time by the
            // capped deltaTime instead.
            Time.frameTime = t;
            Input.BeginFrame();

            MonoBehaviour[] snap = behaviours.ToArray();
            foreach (MonoBehaviour mb in snap)
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    MethodInfo start = MessagesOf(mb.GetType()).Start;
                    object r = Call(mb, start);
                    if (r is IEnumerator routine && mb.live) StartCoroutine(mb, routine);
                }

            fixedAcc += Time.frameDelta;
            int steps = 0;
            while (fixedAcc >= Time.fixedDeltaTime && steps < 16)
            {
                fixedAcc -= Time.fixedDeltaTime;
                steps++;
                Time.inFixed = true;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.live && mb.started) Call(mb, MessagesOf(mb.GetType()).FixedUpdate);
                Triggers();
                Time.inFixed = false;
            }
            if (steps == 16) fixedAcc = 0;

            foreach (MonoBehaviour mb in snap) if (mb.live && mb.started) Call(mb, MessagesOf(mb.GetType()).Update);
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in snap) if (mb.live && mb.started) Call(mb, MessagesOf(mb.GetType()).LateUpdate);

            RunCoroutines(true);
            foreach (var pair in pendingDestroy.ToArray())
                if (pair.Value <= Time.time) { pendingDestroy.Remove(pair); if (!pair.Key.destroyed) DestroyNow(pair.Key); }
            Input.EndFrame();
        }

        internal static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            scenes.Clear(); arrays.Clear(); touching.Clear();
            activeScene = ""; pendingScene = null; inFrame = false; suspended = false;
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Clear();
            clock = Stopwatch.StartNew();
            lastTime = 0; fixedAcc = 0; Time.frameTime = 0; Time.frameDelta = 0;
        }
    }
}
