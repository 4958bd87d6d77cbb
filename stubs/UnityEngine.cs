// Stand-in for the Unity engine's core (UnityEngine): objects, components, their lifecycle, scenes,
// frames, input, time and the console. Headless: nothing is drawn. Engine is the player's side, which
// the host program (example/) drives: it registers the scenes, runs the frames and gives the input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

#pragma warning disable 660, 661
namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object equals null and is false, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == (object)b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destruction happens at once here, while Unity waits until the current frame's update
        /// loop ends. Passing a component fails the cast to GameObject, whereas Unity destroys just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).root.kept = true;
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object => Engine.Instantiate(original, parent);
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal IEnumerable<GameObject> Tree() => transform.children.ToArray().SelectMany(t => t.gameObject.Tree()).Prepend(this);

        public void SetActive(bool value) {
            if (value == activeSelf) return;
            if (!value) Engine.Disable(this);
            activeSelf = value;
            Engine.Enable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Enable(this);
            return component;
        }

        /// <summary>
        /// A message that no component handles passes silently here, while Unity's SendMessage with
        /// its default option logs an error for a missing receiver.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (Component c in components.ToArray()) Engine.Call(c, methodName);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Unlike Unity, whose versions without includeInactive skip inactive objects, these two
        /// search inactive children too.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        // The object itself first, then its children, depth first.
        public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field: setting it calls neither OnEnable nor OnDisable, as Unity's property
        /// does. It only decides, through Engine.Runs, whether Start and Update are called.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, enabledCalled, started;
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        public readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// worldPositionStays is ignored. position is a single stored value that does not follow
        /// the parent, unlike Unity, where position is the world position derived through the
        /// hierarchy.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true) {
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = p;
            if (p == null) Engine.roots.Add(gameObject); else p.children.Add(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.#}, {y:0.#}, {z:0.#})");
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        /// <summary>
        /// Channels are compared exactly, while Unity's Color equality counts colours within a
        /// small tolerance as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
    }

    public class GUITexture : Behaviour {
        public Color color;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    public static class Input {
        static KeyCode key;
        static bool held, wasHeld;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && k == key;
        /// <summary>
        /// The button number is ignored. Every button reports the one press that the host gives,
        /// while Unity tells the left, right and middle buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;

        internal static void NextFrame(KeyCode k, Vector3? mouse) {
            key = k;
            wasHeld = held;
            held = mouse.HasValue;
            if (held) mousePosition = mouse.Value;
        }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application {
        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Here Quit only logs and sets Engine.quit, leaving the host to stop. Unity's player
        /// closes the application.
        /// </summary>
        public static void Quit() {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The Unity player's part, for the host: the registered scenes, the objects of the loaded ones,
    /// the lifecycle calls and the frames.
    /// </summary>
    public static class Engine {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string pendingScene;
        static bool building;
        public static bool quit;

        public static GameObject[] Roots => roots.ToArray();
        public static void Register(string scene, Action build) => scenes[scene] = build;
        /// <summary>Keeps a prefab out of the scene: it gets no lifecycle calls.</summary>
        public static void Prefab(GameObject prefab) => roots.Remove(prefab);

        /// <summary>One frame: a pending scene load, then Start where due, Update, and the tweens.</summary>
        public static void Frame(float deltaTime, KeyCode key = KeyCode.None, Vector3? mouse = null) {
            if (pendingScene != null) LoadPendingScene();
            Time.deltaTime = deltaTime;
            Input.NextFrame(key, mouse);
            // Start before a component's first Update, for those that a Start activates too.
            for (bool again = true; again;) {
                again = false;
                foreach (MonoBehaviour b in Behaviours()) {
                    if (Runs(b) && !b.started) { b.started = again = true; Call(b, "Start"); }
                }
            }
            foreach (MonoBehaviour b in Behaviours()) {
                if (Runs(b) && b.started) Call(b, "Update");
            }
            LeanTween.Update(deltaTime);
        }

        /// <summary>Destroys every object, kept ones too, and forgets the frame's state, as a new start of the program.</summary>
        public static void Reset() {
            foreach (GameObject g in roots.ToArray()) Destroy(g);
            pendingScene = null;
            quit = false;
            LeanTween.cancelAll();
            PlayerPrefs.Reload();
            Input.NextFrame(KeyCode.None, null);
            Advertisements.Advertisement.Reset();
            InAppBilling.Billing.paid = false;
        }

        static MonoBehaviour[] Behaviours() => roots.ToArray().SelectMany(g => g.Tree()).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static void LoadPendingScene() {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject g in roots.ToArray()) {
                if (!g.kept) Destroy(g);
            }
            building = true;
            scenes[scene]();
            building = false;
            foreach (GameObject g in roots.ToArray()) Enable(g);
        }

        /// <summary>Awake (once) and OnEnable for an active object of the scene and its active children.</summary>
        internal static void Enable(GameObject g) {
            if (building || g.destroyed || !g.activeInHierarchy || !roots.Contains(g.root)) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (!b.enabledCalled && !b.destroyed) { b.enabledCalled = true; Call(b, "OnEnable"); }
            }
            foreach (Transform child in g.transform.children.ToArray()) Enable(child.gameObject);
        }

        internal static void Disable(GameObject g) {
            foreach (MonoBehaviour b in g.Tree().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray()) {
                if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
            }
        }

        internal static void Destroy(GameObject g) {
            if (g.destroyed) return;
            Disable(g);
            foreach (GameObject o in g.Tree()) {
                o.destroyed = true;
                foreach (Component c in o.components) {
                    c.destroyed = true;
                    if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                }
            }
            if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
        }

        /// <summary>Calls a message method such as Awake, public or private, where the component has one. As in
        /// Unity, an exception it throws is printed and the frame goes on.</summary>
        internal static void Call(object target, string method) {
            (Type, string) key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m)) {
                for (Type t = key.Item1; m == null && t != null; t = t.BaseType) {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            try {
                m?.Invoke(target, null);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Copies the original's whole tree; references inside it, the buttons' wiring included, point at the copy.</summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone((original as Component)?.gameObject ?? original as GameObject, map);
            copy.name += "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToArray()) {
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(c, Remap(f.GetValue(c), map));
            }
            copy.transform.SetParent(parent);
            Enable(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject g, Dictionary<object, object> map) {
            var copy = new GameObject(g.name) { activeSelf = g.activeSelf };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.position = g.transform.position;
            copy.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components.Where(c => !(c is Transform))) {
                var k = (Component)memberwiseClone.Invoke(c, null);
                if (k is MonoBehaviour b) b.awoken = b.enabledCalled = b.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in g.transform.children) Clone(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map) {
            if (value != null && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is UnityEventBase e) return e.Copy(d => Relink(d, map));
            return value;
        }

        // A listener bound to an object of the tree, or a lambda that captured one, is bound to the copy.
        static Delegate Relink(Delegate d, Dictionary<object, object> map) {
            object target = d.Target;
            if (target == null) return d;
            if (!map.ContainsKey(target) && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) {
                object closure = memberwiseClone.Invoke(target, null);
                map[target] = closure;
                foreach (FieldInfo f in Fields(target.GetType())) f.SetValue(closure, Remap(f.GetValue(target), map));
            }
            return Delegate.CreateDelegate(d.GetType(), Remap(target, map), d.Method);
        }

        static IEnumerable<FieldInfo> Fields(Type type) {
            for (Type t = type; t != null; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
            }
        }
    }
}
