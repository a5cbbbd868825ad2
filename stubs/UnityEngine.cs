// Stand-in for the Unity engine: a plain replacement with only the members that the game's scripts
// and the example host call. One scene of objects; Host loads scenes, runs frames and delivers
// messages by name, as the engine does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {

        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Without a delay the object goes at the end of the frame; a delay counts scaled time.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) {
            // A component passed here fails the cast and throws, while Unity destroys just that
            // component.
            GameObject go = (GameObject)obj;
            if (t > 0) {
                Host.After(t, go, () => Host.dying.Add(go));
            }
            else {
                Host.dying.Add(go);
            }
        }

        public static void DestroyObject(Object obj, float t = 0) {
            Destroy(obj, t);
        }

        /// <summary>
        /// Clones the GameObject (or the GameObject of a component) with its tag, layer and
        /// components, active, and returns the clone of what was passed.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            // The clone is always active and gets only the source's own components, copied
            // shallowly. Unity gives an inactive original an inactive clone, without Awake, and
            // also clones its children.
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            clone.transform.position = position;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.Rotate(rotation.eulerAngles);
            foreach (Component c in source.components) {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.started = false;
                clone.components.Add(copy);
                Host.Call(copy, "Awake");
            }
            return original is GameObject ? clone : clone.components[source.components.IndexOf((Component)original)];
        }
    }

    public class GameObject : Object {

        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        /// <summary>
        /// Only the flag changes. Unity also runs OnEnable or OnDisable, and runs Awake on a first
        /// activation, which never happens here for components added while inactive.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
        }

        public T GetComponent<T>() where T : Component {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            if (active) {
                Host.Call(c, "Awake");
            }
            return c;
        }

        public static GameObject Find(string name) {
            return Host.objects.FirstOrDefault(g => g.active && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return Host.objects.FirstOrDefault(g => g.active && g.tag == tag);
        }
    }

    public class Component : Object {

        public GameObject gameObject;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {

        public void Invoke(string methodName, float time) {
            Host.After(time, gameObject, () => Host.Call(this, methodName));
        }
    }

    public class Transform : Component {

        private Vector3 local;
        private float spin;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent {
            set {
                // A null value throws here, where Unity unparents. There is also no getter, unlike
                // Unity.
                Vector3 p = position;
                parentTransform = value;
                value.children.Add(this);
                position = p;
            }
        }

        public Vector3 position {
            // The world position is the parent's position plus the offset, ignoring the parent's
            // rotation and scale, which Unity applies.
            get { return parentTransform ? parentTransform.position + local : local; }
            set { local = parentTransform ? value - parentTransform.position : value; }
        }

        /// <summary>
        /// Moves in local space, turned by the z spin that Rotate adds.
        /// </summary>
        public void Translate(Vector3 translation) {
            double a = spin * Math.PI / 180;
            float x = (float)(translation.x * Math.Cos(a) - translation.y * Math.Sin(a));
            float y = (float)(translation.x * Math.Sin(a) + translation.y * Math.Cos(a));
            position = position + new Vector3(x, y, translation.z);
        }

        public void Translate(float x, float y, float z) {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(Vector3 eulerAngles) {
            // Only the z angle is kept, whereas Unity rotates about all three axes.
            spin += eulerAngles.z;
        }

        public Transform Find(string name) {
            // Matches direct children by exact name only. Unity also accepts paths with "/".
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public struct Vector2 {

        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public override string ToString() {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##})");
        }
    }

    public struct Vector3 {

        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        /// <summary>
        /// Eases a fraction of the way toward target, larger for a shorter smoothTime; never past.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
            float dt = Time.deltaTime;
            if (dt <= 0) {
                return current;
            }
            // The incoming velocity is ignored and only overwritten. Unity's SmoothDamp uses it
            // for a spring-like approach and also limits speed.
            float f = 1 - (float)Math.Exp(-2 * dt / smoothTime);
            Vector3 d = target - current;
            Vector3 step = new Vector3(d.x * f, d.y * f, d.z * f);
            currentVelocity = new Vector3(step.x / dt, step.y / dt, step.z / dt);
            return current + step;
        }

        public override string ToString() {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    public struct Quaternion {

        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z) {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color {

        public float r, g, b;

        public Color(float r, float g, float b) {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }

        public override string ToString() {
            return FormattableString.Invariant($"RGB({r}, {g}, {b})");
        }
    }

    public struct LayerMask {

        public int value;

        public static implicit operator LayerMask(int value) {
            return new LayerMask { value = value };
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum TextAnchor { LowerCenter }

    public static class Time {

        public static float timeScale = 1;
        internal static float frame = 1 / 60f;

        /// <summary>
        /// The frame's seconds times timeScale.
        /// </summary>
        public static float deltaTime { get { return frame * timeScale; } }
    }

    public static class Application {

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name) {
            Host.pending = name;
        }

        public static void LoadLevel(int index) {
            LoadLevel(Host.build[index]);
        }
    }

    public static class PlayerPrefs {

        internal static Dictionary<string, int> values = new Dictionary<string, int>();
        internal static string path;

        public static int GetInt(string key) {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) {
            values[key] = value;
        }

        public static void Save() {
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random {

        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }
    }

    public static class Physics2D {

        /// <summary>
        /// The active colliders on a layer of the mask whose position lies within radius.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, LayerMask layerMask) {
            // Only each collider's object position is tested against the radius. Unity tests
            // whether the collider's shape overlaps the circle.
            return Host.objects
                .Where(g => g.activeSelf && (layerMask.value & 1 << g.layer) != 0)
                .Select(g => g.GetComponent<Collider2D>())
                .Where(c => c && Math.Sqrt(Math.Pow(c.transform.position.x - point.x, 2) + Math.Pow(c.transform.position.y - point.y, 2)) <= radius)
                .ToArray();
        }
    }

    public class Collider2D : Component {
    }

    public class Collision2D {

        public GameObject gameObject;

        public Collision2D(GameObject other) {
            gameObject = other;
        }
    }

    public class Rigidbody2D : Component {

        public Vector2 velocity;
    }

    public class Animator : Component {

        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            bools[name] = value;
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Component {

        /// <summary>
        /// What a speaker would play is printed, unless AudioListener.pause is set.
        /// </summary>
        public void PlayOneShot(AudioClip clip) {
            if (clip && !AudioListener.pause) {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public static class AudioListener {

        public static bool pause;
    }

    public class ParticleSystem : Component {
    }

    /// <summary>
    /// An orthographic camera, 5 units up from its centre and 16:9.
    /// </summary>
    public class Camera : Component {

        private const float height = 10, width = height * 16 / 9;

        public static Camera main {
            get {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / width + 0.5f, (position.y - c.y) / height + 0.5f, position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * width, c.y + (position.y - 0.5f) * height, c.z + position.z);
        }
    }

    public class GUIText : Component {

        public string text;
        public Color color;
    }

    public static class GUI {

        public static int depth;
    }

    /// <summary>
    /// The engine's part for the host (the example program and the tests): build order, scene
    /// builder, scene loads, frames and messages.
    /// </summary>
    public static class Host {

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static List<string> build = new List<string>();
        public static Action<string> builder;
        public static string scene;
        internal static string pending;
        internal static readonly List<GameObject> dying = new List<GameObject>();
        private static readonly List<Tuple<float, GameObject, Action>> timers = new List<Tuple<float, GameObject, Action>>();
        private static float now;

        public static Dictionary<string, int> prefs { get { return PlayerPrefs.values; } }

        /// <summary>
        /// PlayerPrefs live in this text file, one key=value a line.
        /// </summary>
        public static void LoadPrefs(string path) {
            PlayerPrefs.path = path;
            PlayerPrefs.values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        /// <summary>
        /// Unloads the scene (OnDestroy to its objects) and builds the named one.
        /// </summary>
        public static void Load(string name) {
            if (!build.Contains(name)) {
                Console.WriteLine("scene " + name + " is not in the build");
                return;
            }
            foreach (GameObject go in objects.ToList()) {
                Remove(go);
            }
            timers.Clear();
            dying.Clear();
            scene = name;
            builder(name);
        }

        /// <summary>
        /// Runs one frame of the given seconds; true when a scene was loaded at its end.
        /// </summary>
        public static bool Frame(float seconds) {
            Time.frame = seconds;
            if (Time.timeScale > 0) {
                // FixedUpdate runs at most once a frame here. Unity runs it on a fixed timestep,
                // zero or more times a frame.
                Each("FixedUpdate");
            }
            Each("Update");
            now += Time.deltaTime;
            foreach (var t in timers.Where(t => t.Item1 <= now).OrderBy(t => t.Item1).ToList()) {
                timers.Remove(t);
                if (!t.Item2.destroyed) {
                    t.Item3();
                }
            }
            Each("OnGUI");
            foreach (GameObject go in dying.ToList()) {
                Remove(go);
            }
            dying.Clear();
            string name = pending;
            pending = null;
            if (name != null) {
                Load(name);
            }
            return name != null;
        }

        /// <summary>
        /// Delivers a message to all components of an active object.
        /// </summary>
        public static void Send(GameObject go, string message, params object[] args) {
            foreach (Component c in go.components.ToList()) {
                if (!go.activeSelf || go.destroyed) {
                    return;
                }
                Call(c, message, args);
            }
        }

        internal static void Call(Component c, string message, params object[] args) {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length) {
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        internal static void After(float seconds, GameObject owner, Action act) {
            timers.Add(Tuple.Create(now + seconds, owner, act));
        }

        private static void Each(string message) {
            foreach (GameObject go in objects.ToList()) {
                foreach (Component c in go.components.ToList()) {
                    if (!go.activeSelf || go.destroyed) {
                        break;
                    }
                    if (!c.started) {
                        c.started = true;
                        Call(c, "Start");
                    }
                    Call(c, message);
                }
            }
        }

        private static void Remove(GameObject go) {
            if (go.destroyed) {
                return;
            }
            Send(go, "OnDestroy");
            go.destroyed = go.transform.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }
    }
}
