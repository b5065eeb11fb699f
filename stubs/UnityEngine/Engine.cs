// Stand-in for Unity: the engine's own loop. The engine's part (the example, the tests) builds the scene,
// queues touches and keys, and runs frames with Engine.Frame; there is no renderer and no sound device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene by hand: Frame moves queued touches and keys into Input, sends Awake and then
    /// Start to behaviours that have not had them, steps Physics, sends Update to enabled, active
    /// ones, removes objects whose destroy time has come, then clears the input.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<Object, double> dueToDestroy = new Dictionary<Object, double>();
        static readonly List<Touch> queuedTouches = new List<Touch>();
        static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
        static double time;

        public static IReadOnlyList<GameObject> Objects => objects;

        // an empty scene, for a new one
        public static void Clear()
        {
            objects.Clear();
            dueToDestroy.Clear();
            queuedTouches.Clear();
            queuedKeys.Clear();
            Physics.touching.Clear();
            time = 0;
        }

        // a touch that begins at this screen point in the next frame
        public static void QueueTouch(float x, float y) =>
            queuedTouches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });

        // a key held down for the next frame
        public static void QueueKey(KeyCode key) => queuedKeys.Add(key);

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            Input.touches.AddRange(queuedTouches);
            Input.keys.UnionWith(queuedKeys);
            queuedTouches.Clear();
            queuedKeys.Clear();

            // Awake is sent only here, at the next Frame, whereas Unity sends it at once from
            // Instantiate or AddComponent on an active object.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            // Start goes to disabled behaviours too, unlike Unity, which waits until the script is
            // enabled.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics.Step(seconds);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Send(b, "Update");

            foreach (KeyValuePair<Object, double> due in dueToDestroy.Where(d => d.Value <= time + 1e-6).ToList())
            {
                dueToDestroy.Remove(due.Key);
                Remove(due.Key);
            }
            Input.touches.Clear();
            Input.keys.Clear();
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(b, args);
        }

        // Destroy(obj) goes at the end of the frame, Destroy(obj, t) t seconds later; the earliest call wins
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            double due = time + t;
            if (!dueToDestroy.TryGetValue(obj, out double before) || due < before)
                dueToDestroy[obj] = due;
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)obj;
            objects.Remove(g);
            g.transform.destroyed = true;
            foreach (Component k in g.components) k.destroyed = true;
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase { Began }

    public enum KeyCode { Escape }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Application
    {
        // the engine's part sets the platform that the game runs on
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// This float range never reaches max, while Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // ints kept in a small text file in the working folder, so they survive a restart
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints
        {
            get
            {
                if (ints != null) return ints;
                ints = new Dictionary<string, int>();
                if (System.IO.File.Exists(FileName))
                    foreach (string line in System.IO.File.ReadAllLines(FileName))
                    {
                        string[] pair = line.Split('\t');
                        ints[pair[0]] = int.Parse(pair[1]);
                    }
                return ints;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Ints.Clear();
            Save();
        }

        /// <summary>
        /// Each SetInt and DeleteAll writes the file at once, whereas Unity writes PlayerPrefs to
        /// disk only on Save or on quitting.
        /// </summary>
        static void Save() => System.IO.File.WriteAllLines(FileName, Ints.Select(p => p.Key + "\t" + p.Value));
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public readonly float height;
        public SpaceAttribute(float height) { this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
