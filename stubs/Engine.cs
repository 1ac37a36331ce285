// Stand-in for Unity's engine core: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour (messages, coroutines, Invoke), Instantiate/Destroy, scenes and the frame loop.
// The static class Engine is the host's side: scenes, frames, prefabs and reported contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string objName;

        public virtual string name { get => objName; set => objName = value; }

        internal virtual bool IsDead => false;
        static bool Dead(Object o) => (object)o == null || o.IsDead;

        public static bool operator ==(Object a, Object b)
        {
            bool an = Dead(a), bn = Dead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other == null ? IsDead : ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj)
        {
            if (!Dead(obj) && !Engine.pendingDestroys.Contains(obj)) Engine.pendingDestroys.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Unity keeps only root objects and warns when given a child. Here, any object or
            // component marks its whole root tree as kept instead.
            if (go != null) go.Root.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (!c.gone && type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, prefab, keep, destroyed;
        internal override bool IsDead => destroyed;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            objName = name;
            tr = new Transform { go = this };
            components.Add(tr);
            Engine.all.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (tr.parentT == null ? !prefab : tr.parentT.go.activeInHierarchy);
        internal GameObject Root { get { var t = tr; while (t.parentT != null) t = t.parentT; return t.go; } }
        internal bool Quiet => Engine.building > 0 || destroyed || Root.prefab;

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!Quiet) Engine.RefreshComponent(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.gone && c is T t) return t;
            return default;
        }

        public void SendMessage(string methodName)
        {
            bool any = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    if (!c.gone && c is MonoBehaviour mb) any |= Engine.Call(mb, methodName);
            if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.all.ToArray()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool gone, awoken, live, started;
        internal override bool IsDead => gone || go == null || go.destroyed;
        internal virtual bool On => true;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();

        // lifecycle hooks: MonoBehaviour turns them into script messages, engine components use them directly
        internal virtual void DoAwake() { }
        internal virtual void DoEnable() { }
        internal virtual void DoDisable() { }
        internal virtual void DoDestroy() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal override bool On => enabledFlag;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go != null && !go.Quiet) Engine.RefreshComponent(this);
            }
        }
    }

    sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void DoAwake() => Engine.Call(this, "Awake");
        internal override void DoEnable() => Engine.Call(this, "OnEnable");
        internal override void DoDisable() => Engine.Call(this, "OnDisable");
        internal override void DoDestroy() => Engine.Call(this, "OnDestroy");

        public void StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
            else if (!go.activeInHierarchy)
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            else Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var r in Engine.routines) if (r.owner == (object)this && r.name == methodName) r.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var r in Engine.routines) if (r.owner == (object)this) r.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
            Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Engine.now + time, act = () => Engine.Call(this, methodName) });
        }
        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == (object)this && t.name != null);
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == (object)this && t.name == methodName);
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        internal Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 position
        {
            // World position here uses only the parent's position and lossy scale. Unity's
            // Transform also applies the parent's rotation, which this version ignores, and the
            // setter and SetParent follow the same rule.
            get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 d = value - parentT.position, s = parentT.lossyScale;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (var t = p; t != null; t = t.parentT) if (t == (object)this) { Debug.LogError("SetParent: cycle"); return; }
            Vector3 pos = position, scale = lossyScale;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, s.x), Div(scale.y, s.y), Div(scale.z, s.z));
            }
            if (!go.Quiet) Engine.Refresh(go, true);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.sqrMagnitude == 0) return;
            // Unity's LookAt sets the world rotation. Here the angles, with roll always 0, go into
            // localEulerAngles, so they agree with Unity only when no parent is rotated.
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            localEulerAngles = new Vector3((pitch + 360f) % 360f, (yaw + 360f) % 360f, 0);
        }
    }

    public static class Engine
    {
        // ---- host API ----
        public static Action<string> Output;
        public static void Print(string line) => Output?.Invoke(line);
        public static string CurrentScene { get; private set; }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        // The living scene objects, active or not, and a hook the host runs after every frame.
        public static IEnumerable<GameObject> Objects => all.Where(go => !go.Root.prefab).ToArray();
        public static Action AfterFrame;

        /// <summary>
        /// Every frame advances real time by exactly 1/60 second, and game time by that amount
        /// times timeScale. Unity uses the measured length of each frame instead.
        /// </summary>
        const float dt = 1f / 60f;

        public static void Step()
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            realNow += dt;
            Time.time = (float)now;
            Input.BeginFrame();

            RunStarts();

            foreach (var go in all.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.live && mb.started && !mb.IsDead && go.activeInHierarchy)
                        Call(mb, "Update");

            foreach (var r in routines.ToArray())
                if (!r.done && r.frame < frame && now + 1e-5 >= r.until)
                    Resume(r);
            routines.RemoveAll(r => r.done);

            foreach (var t in timers.ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.owner.IsDead) { timers.Remove(t); continue; }
                if (now + 1e-5 >= t.due) { timers.Remove(t); t.act(); }
            }

            // Unity steps physics on a fixed timestep before Update. Here, dynamic bodies move
            // once per frame, after Update, coroutines and Invoke timers, by velocity times
            // deltaTime, and collisions are reported only when the host calls Contact.
            if (Time.deltaTime > 0)
                foreach (var go in all.ToArray())
                {
                    if (!go.activeInHierarchy) continue;
                    var rb = go.GetComponent<Rigidbody2D>();
                    if (rb == null || !rb.simulated || rb.bodyType != RigidbodyType2D.Dynamic) continue;
                    go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                    if (rb.angularVelocity != 0)
                    {
                        var e = go.transform.localEulerAngles;
                        go.transform.localEulerAngles = new Vector3(e.x, e.y, e.z + rb.angularVelocity * Time.deltaTime);
                    }
                }

            RunDestroys();

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                if (!scenes.TryGetValue(name, out var builder)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                else Load(name, builder);
            }
            Input.EndFrame();
            AfterFrame?.Invoke();
        }

        public static void Run(float seconds)
        {
            if (seconds <= 0) return;
            int n = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < n; i++) Step();
        }

        public static void Reset()
        {
            foreach (var go in all.ToArray()) if (go.transform.parentT == null) Kill(go);
            foreach (var go in all.ToArray()) Kill(go);
            all.Clear();
            pendingDestroys.Clear(); pendingStarts.Clear(); routines.Clear(); timers.Clear();
            pendingScene = null; CurrentScene = null; building = 0;
            frame = 0; now = 0; realNow = 0; Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Input.Clear();
            Application.quitRequested = false; Application.lastURL = null;
            UnityEngine.Purchasing.UnityPurchasing.Reset();
            UnityEngine.Social.Reset();
        }

        public static void Contact(GameObject a, GameObject b)
        {
            if (a == null || b == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null) { Debug.LogError("Contact: " + (ca == null ? a.name : b.name) + " has no Collider2D"); return; }
            if (!ca.enabled || !cb.enabled) return;
            if (ca.isTrigger || cb.isTrigger)
            {
                Broadcast(a, "OnTriggerEnter2D", cb);
                Broadcast(b, "OnTriggerEnter2D", ca);
            }
            else
            {
                Broadcast(a, "OnCollisionEnter2D", new Collision2D(cb));
                Broadcast(b, "OnCollisionEnter2D", new Collision2D(ca));
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var go in all.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.live && !mb.IsDead) Call(mb, "OnApplicationPause", paused);
        }

        // ---- internals ----
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Component> pendingStarts = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static int building, frame;
        internal static double now, realNow;

        internal sealed class Timer { internal Component owner; internal string name; internal double due; internal Action act; }

        static void Broadcast(GameObject go, string method, object arg)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.IsDead) Call(mb, method, arg);
        }

        static void Load(string name, Action builder)
        {
            foreach (var go in all.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keep && !go.prefab) Kill(go);
            CurrentScene = name;
            Print("scene: " + name);
            building++;
            try { builder(); }
            finally { building--; }
            foreach (var go in all.ToArray()) Refresh(go, false);
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                var c = pendingStarts[0];
                pendingStarts.RemoveAt(0);
                if (c.started || !c.live || c.IsDead) continue;
                c.started = true;
                if (c is MonoBehaviour mb) Call(mb, "Start");
            }
        }

        static void RunDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                var o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (o is GameObject go) Kill(go);
                else if (o is Component c && !c.IsDead) { KillComponent(c); c.go.components.Remove(c); }
            }
        }

        static void KillComponent(Component c)
        {
            if (c.gone) return;
            if (c.live) { c.live = false; c.DoDisable(); }
            if (c.awoken) c.DoDestroy();
            c.gone = true;
            foreach (var r in routines) if (r.owner == (object)c) r.done = true;
            timers.RemoveAll(t => t.owner == (object)c);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var ch in go.transform.children.ToArray()) Kill(ch.go);
            foreach (var c in go.components.ToArray()) KillComponent(c);
            go.destroyed = true;
            go.transform.parentT?.children.Remove(go.transform);
            go.transform.parentT = null;
            all.Remove(go);
        }

        // Brings a component's lifecycle in line with its object's state: Awake on first activation,
        // OnEnable/OnDisable on transitions (Start queued for the next frame).
        internal static void RefreshComponent(Component c)
        {
            if (c.gone || c.go == null || c.go.Quiet) return;
            bool act = c.go.activeInHierarchy;
            if (act && !c.awoken) { c.awoken = true; c.DoAwake(); }
            bool want = !c.IsDead && c.go.activeInHierarchy && c.On;
            if (want && !c.live)
            {
                c.live = true;
                c.DoEnable();
                if (!c.started && !pendingStarts.Contains(c)) pendingStarts.Add(c);
            }
            else if (!want && c.live) { c.live = false; c.DoDisable(); }
        }

        internal static void Refresh(GameObject go, bool deep)
        {
            if (go.Quiet) return;
            if (!go.activeInHierarchy)
                foreach (var r in routines) if (r.owner.go == (object)go) r.done = true;
            foreach (var c in go.components.ToArray()) RefreshComponent(c);
            if (deep) foreach (var ch in go.transform.children.ToArray()) Refresh(ch.go, true);
        }

        // ---- coroutines ----
        internal static void StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            var r = new Coroutine { owner = mb, name = name };
            r.stack.Push(e);
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Coroutine r)
        {
            while (true)
            {
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); r.done = true; return; }
                if (r.done) return;
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
                r.frame = frame;
                // Anything yielded other than an IEnumerator or WaitForSeconds just waits until
                // the next frame. That includes end-of-frame, fixed-update and custom yield
                // instructions, which Unity times separately.
                r.until = y is WaitForSeconds w ? now + w.seconds : 0;
                return;
            }
        }

        // ---- reflection messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out var m)) return m;
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(F))
                    if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }

        internal static bool Call(MonoBehaviour target, string method)
        {
            var m = FindMethod(target.GetType(), method, 0);
            if (m == null) return false;
            Invoke(m, target, null);
            return true;
        }

        internal static bool Call(MonoBehaviour target, string method, object arg)
        {
            var m = FindMethod(target.GetType(), method, 1);
            if (m == null) return false;
            var p = m.GetParameters()[0].ParameterType;
            if (!p.IsInstanceOfType(arg)) return false;
            Invoke(m, target, new[] { arg });
            return true;
        }

        static void Invoke(MethodInfo m, MonoBehaviour target, object[] args)
        {
            try
            {
                if (m.Invoke(target, args) is IEnumerator e && target.go.activeInHierarchy) StartRoutine(target, e, null);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
        }

        static void LogException(Exception ex)
        {
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(src, null, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map);
            root.transform.localPosition = src.transform.position;
            root.transform.localScale = src.transform.lossyScale;
            root.objName = src.name + "(Clone)";
            if (!root.Quiet) Refresh(root, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var c = new GameObject(g.name) { self = g.self, tag = g.tag };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localScale = g.transform.localScale;
            c.transform.localEulerAngles = g.transform.localEulerAngles;
            if (parent != null) { c.transform.parentT = parent; parent.children.Add(c.transform); }
            foreach (var comp in g.components)
            {
                if (comp is Transform || comp.gone) continue;
                var n = (Component)Activator.CreateInstance(comp.GetType(), true);
                n.go = c;
                if (comp is Behaviour bo) ((Behaviour)n).enabledFlag = bo.enabledFlag;
                c.components.Add(n);
                map[comp] = n;
                pairs.Add((comp, n));
            }
            foreach (var ch in g.transform.children) CopyTree(ch.go, c.transform, map, pairs);
            return c;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(object) };

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied, private ones included, from the script's type up to
            // the engine bases. Unity copies only serialized fields, so here unserialized private
            // state also carries into copies.
            for (var t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (depth > 8) return v;
            var type = v.GetType();
            if (v is Array arr)
            {
                var n = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var n = (IList)Activator.CreateInstance(type, src.Count);
                foreach (var e in src) n.Add(CopyValue(e, map, depth + 1));
                return n;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace?.StartsWith("System") != true)
            {
                object n = RuntimeHelpers.GetUninitializedObject(type);
                for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
