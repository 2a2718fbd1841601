// A plain stand-in for the Unity engine, which is not rebuilt here: only what the scripts and the example host call.
// There is no renderer, sound device or real physics; colliders are boxes that report when they meet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Takes effect at the end of the frame, with the object's children.
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            // Only the object's own components are copied. Unity also clones the children, keeps
            // an inactive original's copy inactive and adds "(Clone)" to the name; here the copy
            // is always active.
            foreach (var component in original.components.Skip(1)) copy.components.Add(component.CopyTo(copy));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        bool active = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponent<T>() ?? Engine.objects.Where(g => g.transform.parent == transform)
            .Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An unknown tag just gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour) behaviour.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component { internal bool started; }

    public class Transform : Component
    {
        public Vector3 position, localScale = new(1, 1, 1);
        public Quaternion localRotation;
        /// <summary>
        /// Position is kept separately for each object. Setting a parent or moving it never moves
        /// the child, unlike Unity.
        /// </summary>
        public Transform parent;

        /// <summary>
        /// Adds the vector unchanged, whereas Unity's default Translate is relative to the object's
        /// own rotation.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// The angles are kept as given. Unity reports eulerAngles normalised to 0 to 360 degrees.
        /// </summary>
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float timeScale = 1;
        // Every frame is a fixed step, scaled, so a pause stops all movement.
        public static float deltaTime => 0.02f * timeScale;
    }

    // Answers from the state that the host sets for each frame.
    public static class Input
    {
        public static readonly HashSet<string> keys = new(), buttonsDown = new(), buttonsUp = new();
        public static readonly Dictionary<string, float> axes = new();

        public static bool GetKey(string name) => keys.Contains(name);
        /// <summary>
        /// Returns the set value at once; Unity smooths keyboard axes over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    public class AudioSource : Component
    {
        public bool isPlaying;

        // There is no sound device: playing tells the console which source played.
        public void Play()
        {
            // isPlaying never returns to false here, unlike Unity, where it clears when the clip
            // ends.
            isPlaying = true;
            Console.WriteLine("sound: " + name);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component { public Sprite sprite; }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    // A box of this size around the object's position.
    public class Collider2D : Component
    {
        public Vector2 size;
        public bool isTrigger;
    }

    public class Collision2D { public GameObject gameObject; }

    // The host's side: the loaded objects and the frame.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<Object> destroying = new();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Frame()
        {
            foreach (var behaviour in Behaviours(false))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Physics();
            foreach (var behaviour in Behaviours(true)) Call(behaviour, "Update");
            foreach (var behaviour in Behaviours(true)) Call(behaviour, "LateUpdate");

            // A destroyed component is only marked. It stays on its object, still answers
            // GetComponent and still gets Update, whereas Unity removes it.
            foreach (var obj in destroying) obj.destroyed = true;
            destroying.Clear();
            do foreach (var g in objects) g.destroyed |= g.transform.parent?.gameObject.destroyed == true;
            while (objects.RemoveAll(g => g.destroyed) > 0);
        }

        internal static void Unload()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            touching.Clear();
        }

        static List<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        static List<MonoBehaviour> Behaviours(bool started) => Active<MonoBehaviour>().FindAll(b => b.started == started);

        static void Physics()
        {
            foreach (var body in Active<Rigidbody2D>()) body.transform.position += (Vector3)body.velocity * Time.deltaTime;

            var colliders = Active<Collider2D>();
            foreach (var a in colliders)
                foreach (var b in colliders.Skip(colliders.IndexOf(a) + 1))
                {
                    if (a.gameObject.GetComponent<Rigidbody2D>() == null && b.gameObject.GetComponent<Rigidbody2D>() == null) continue;
                    bool trigger = a.isTrigger || b.isTrigger, was = touching.Contains((a, b));
                    bool now = Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
                        && Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;
                    if (now && !was) touching.Add((a, b));
                    else if (!now && was) touching.Remove((a, b));
                    else continue;
                    if (trigger)
                    {
                        Send(a, b, now ? "OnTriggerEnter2D" : "OnTriggerExit2D");
                        Send(b, a, now ? "OnTriggerEnter2D" : "OnTriggerExit2D");
                    }
                    else if (now)
                    {
                        Send(a, new Collision2D { gameObject = b.gameObject }, "OnCollisionEnter2D");
                        Send(b, new Collision2D { gameObject = a.gameObject }, "OnCollisionEnter2D");
                    }
                }
        }

        static void Send(Component target, object argument, string message)
        {
            foreach (var behaviour in target.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, argument);
        }

        // Messages are found by name, private ones included, as the engine calls them.
        static void Call(MonoBehaviour behaviour, string message, params object[] arguments) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    /// <summary>
    /// Starts as transparent black (all zeros), where a Unity UI graphic starts white.
    /// </summary>
    public class Image : Component { public Color color; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        // The host registers the code that builds each scene under its build index.
        public static readonly Dictionary<int, Action> scenes = new();

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (!scenes.TryGetValue(sceneBuildIndex, out var build))
            {
                Console.Error.WriteLine($"Scene {sceneBuildIndex} couldn't be loaded: it is not in the build.");
                return;
            }
            if (mode == LoadSceneMode.Single) Engine.Unload();
            // The scene is built at once inside the caller's frame, where Unity loads it on the
            // next frame.
            build();
        }
    }
}
