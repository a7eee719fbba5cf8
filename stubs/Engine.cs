// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines,
// Instantiate and Destroy. Plain code written from the game's own calls; it renders nothing.
// EngineHost is the host's side: it registers scene builders, runs frames and counts script errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // Only GameObject originals work here, because the cast gives null for a component.
            // Unity instead clones the component's whole GameObject and returns the matching
            // component of the copy.
            var copy = EngineHost.Clone(original as GameObject, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineHost.AwakeTree(copy);
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!ReferenceEquals(obj, null)) EngineHost.destroyQueue.Add((Time.time + t, obj));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            EngineHost.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Switching an object on or off never calls OnEnable or OnDisable in this stub, unlike
        /// Unity; switching on only runs Awake on scripts not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (value) EngineHost.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            EngineHost.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        // By name, or by path "A/B/C" from an object named A; active objects only, as in Unity.
        public static GameObject Find(string name) => EngineHost.Find(name, false);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>
        /// Returns nothing here, unlike Unity's StartCoroutine, which returns a Coroutine handle
        /// that can be stopped or yielded on.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentTransform;
        public Vector3 localPosition { get => localPos; set => localPos = value; }
        /// <summary>
        /// World position here is just the parent's position plus the local offset, ignoring parent
        /// rotation and scale, which Unity applies. For the same reason, SetParent keeps only the
        /// world position, while Unity also keeps world rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.position + localPos;
            set => localPos = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Out.WriteLine(message);
        public static void Log(object message, Object context) => EngineHost.Out.WriteLine(message);
    }

    public static class EngineHost
    {
        const float FrameTime = 1f / 64f;                   // a fixed step, so runs repeat exactly
        public static TextWriter Out = Console.Out;         // where Debug.Log and script errors print
        public static int Exceptions;                       // script errors caught while frames went on
        public static readonly List<string> Errors = new List<string>();
        public static Action OnInput;                       // the host's pointer events for this frame

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float time, Object obj)> destroyQueue = new List<(float, Object)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frame;
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wakeAt; public int frame; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // The host's way to start: builds the scene at once and wakes its objects.
        public static void LoadScene(string name)
        {
            // the old scene's scripts hear OnDestroy while all of it is still there, then it goes
            foreach (var mb in objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()))
                if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            foreach (var go in objects.ToList()) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            activeScene = name;
            loading = true;
            try { scenes[name](); } finally { loading = false; }
            foreach (var go in objects.ToList()) AwakeTree(go);
        }

        // Objects the scene keeps outside itself, to be instantiated: they never get callbacks.
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        public static void Reset()
        {
            foreach (var go in objects.ToList()) go.destroyed = true;
            objects.Clear(); routines.Clear(); destroyQueue.Clear(); DG.Tweening.DOTween.tweens.Clear();
            Time.time = 0; Time.deltaTime = 0; frame = 0; Exceptions = 0; Errors.Clear();
            pendingScene = null; pendingAsync = null; activeScene = ""; OnInput = null;
            Input.Clear(); Random.InitState(1); Purchasing.StoreStandIn.approved.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            foreach (var mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
                }
            // FixedUpdate runs exactly once before each Update here. Unity runs it on its own
            // fixed timestep, zero or more times per frame. LateUpdate is never called, though
            // Unity calls it after Update.
            foreach (var mb in Live()) if (mb.started) Call(mb, "FixedUpdate");
            var input = OnInput; OnInput = null;
            Guard("input", () => input?.Invoke());
            foreach (var mb in Live()) if (mb.started) Call(mb, "Update");
            DG.Tweening.DOTween.Update();
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.frame < frame && Time.time >= r.wakeAt) Step(r);
            }
            foreach (var item in destroyQueue.ToList())
                if (item.time <= Time.time) { destroyQueue.Remove(item); DestroyNow(item.obj); }
            Input.EndFrame();
            if (pendingAsync != null && pendingAsync.progress < 0.9f) pendingAsync.progress += 0.3f;
            else if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                if (pendingAsync != null) { pendingAsync.progress = 1f; pendingAsync.isDone = true; pendingAsync = null; }
                LoadScene(name);
            }
        }

        // Sends OnMouseDown / OnMouseDrag / OnMouseUp to the object's scripts, as a pointer on it would.
        public static void SendMouse(GameObject go, string message)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>()) if (mb.enabled) Call(mb, message);
        }

        // Any object by name or path, inactive ones too (the host's look-up).
        public static GameObject FindAny(string path) => Find(path, true);

        internal static GameObject Find(string path, bool inactiveToo)
        {
            var parts = path.Split('/');
            foreach (var go in objects)
            {
                if (go.destroyed || go.name != parts[0] || !InScene(go) || !(inactiveToo || go.activeInHierarchy)) continue;
                var t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == parts[i] && (inactiveToo || c.gameObject.activeSelf));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static bool InScene(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.isPrefab;
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(go => !go.destroyed && go.activeInHierarchy && InScene(go))
                   .SelectMany(go => go.components.OfType<MonoBehaviour>())
                   .Where(mb => !mb.destroyed && mb.enabled && mb.awoken).ToList();

        internal static void AwakeTree(GameObject go)
        {
            if (loading || go.destroyed || !go.activeInHierarchy || !InScene(go)) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return null;
            object result = null;
            Guard(mb.GetType().Name + "." + name, () => result = m.Invoke(mb, null));
            return result;
        }

        static void Guard(string where, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Exceptions++;
                Errors.Add(where + ": " + e);
                Out.WriteLine("Exception in " + where + ": " + e);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            bool more = false;
            Guard(r.owner.GetType().Name + " coroutine", () => more = r.body.MoveNext());
            r.frame = frame;
            r.wakeAt = more && r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            if (!more) routines.Remove(r);
            return more;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var copy = CloneTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(map.Count == 0 ? original.name + "(Clone)" : original.name) { selfActive = original.selfActive };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in original.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Scripts: public fields, as Unity serializes them; engine parts: their whole state.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool script = from is MonoBehaviour;
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType == typeof(GameObject) && f.Name.Contains("gameObject")) continue;
                    if (f.Name == "children" || f.Name == "parentTransform" || f.Name.Contains("awoken") || f.Name.Contains("started")) continue;
                    // Script fields are copied only when public and writable, as in Unity. A
                    // private field marked SerializeField, which Unity also copies, keeps the new
                    // instance's own value here.
                    if (script && t.Assembly != typeof(Object).Assembly &&
                        (!f.IsPublic || f.IsInitOnly
                         || (f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) || typeof(Delegate).IsAssignableFrom(f.FieldType)))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            to.OnCloned();
        }

        /// <summary>
        /// Only arrays get a fresh copy. A List or other object in a script field stays shared with
        /// the original, whereas Unity gives the clone its own copy of a serialized List.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value != null && map.TryGetValue(value, out var mapped) ? mapped : value;
        }
    }
}
