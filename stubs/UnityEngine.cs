// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): the members that the
// game's scripts call, with Unity's names, plus the host's part: PlayerLoop runs the frames and
// Input.Hold/Release press the keys. No renderer, no physics simulation, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A destroyed object leaves the scene: no more frames, not found any more.
        public static void Destroy(Object obj)
        {
            // Removes a GameObject from the scene at once and ignores a component. Unity waits
            // until the end of the frame and can also destroy a single component.
            if (obj is GameObject gameObject) PlayerLoop.objects.Remove(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object => PlayerLoop.Active().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string can be set as a tag here, whereas Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable are never called, either here or later. Unity calls them inside
            // AddComponent and also forbids creating a MonoBehaviour with new.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Runs the routine at once up to its first yield, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            coroutine.Step(this);
            return coroutine;
        }

        public void StopAllCoroutines() => coroutines.Clear();
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double wakeAt;

        internal bool Due => PlayerLoop.frameCount > frame && PlayerLoop.time + 1e-6 >= wakeAt;

        internal void Step(MonoBehaviour owner)
        {
            if (!routine.MoveNext())
            {
                owner.coroutines.Remove(this);
                return;
            }
            frame = PlayerLoop.frameCount;
            // Only WaitForSeconds delays a coroutine; any other yielded value, including a nested
            // coroutine, resumes on the next frame. Unity instead waits for a yielded coroutine to
            // finish.
            wakeAt = PlayerLoop.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Vector3 right => rotation * Vector3.right;
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7,
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        // Mass 1: an impulse adds itself to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    // For Physics2D.Raycast a collider is a circle of this radius around its transform.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // An unlimited ray: the nearest collider that it meets.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            float dx = direction.x / length, dy = direction.y / length;
            foreach (var collider in PlayerLoop.Active().OfType<Collider2D>())
            {
                float mx = origin.x - collider.transform.position.x, my = origin.y - collider.transform.position.y;
                float b = mx * dx + my * dy, disc = b * b - mx * mx - my * my + collider.radius * collider.radius;
                if (disc < 0 || Math.Sqrt(disc) < b) continue;
                float distance = Math.Max(0, -b - (float)Math.Sqrt(disc));
                if (hit.collider != null && hit.distance <= distance) continue;
                hit = new RaycastHit2D { collider = collider, distance = distance, point = new Vector2(origin.x + dx * distance, origin.y + dy * distance) };
            }
            return hit;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>
        /// A trigger stays true until SetBool clears it, whereas in Unity a transition that uses
        /// the trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing sets isPlaying back to false. In Unity it turns false when a non-looping clip
        /// ends or the source is stopped.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, s = Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // v + w t + u x t, with u = (x, y, z) and t = 2 u x v.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color green => new Color { g = 1, a = 1 };
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { Escape, J, L, T }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Host side: a held key reads GetKey every frame and GetKeyDown in the first frame after Hold.
        public static void Hold(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }
        public static void Release(KeyCode key) => held.Remove(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class SerializeField : Attribute
    {
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    // Host side: the engine's frame loop over the scene's objects.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;
        internal static double time;

        internal static IEnumerable<Component> Active() => objects.Where(o => o.activeSelf).SelectMany(o => o.components);

        // One frame: Start on the behaviours not started yet, then Update, then the coroutines that are due.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frameCount++;
            Each(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
            // Only Start and Update are called; unlike Unity, there is no Awake, FixedUpdate,
            // LateUpdate or trigger callback.
            Each(b => Call(b, "Update"));
            Each(b => { foreach (var c in b.coroutines.ToList()) if (b.coroutines.Contains(c) && c.Due) c.Step(b); });
            Input.EndFrame();
        }

        // Frames of 1/50 s until that much time has passed.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 50); i++) Frame(0.02f);
        }

        private static void Each(Action<MonoBehaviour> action)
        {
            foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (b.enabled && b.gameObject.activeSelf && objects.Contains(b.gameObject)) action(b);
        }

        private static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;

        // The loaded scene starts empty.
        public static void LoadScene(string sceneName)
        {
            // Empties the scene at once and loads nothing into it. Unity completes the load in the
            // next frame, filling the scene with its saved objects.
            PlayerLoop.objects.Clear();
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}
