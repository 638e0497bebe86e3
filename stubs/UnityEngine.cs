// Stands in for Unity's UnityEngine (the engine is not rebuilt): only the members that the
// game's scripts call, doing what they rely on, and what example/ needs to play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A copy of the original and its components, out of any parent; its MonoBehaviours get Awake at once.
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.position;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            if (copy.activeSelf)
            {
                copy.SendMessage("Awake");
            }
            return copy;
        }

        // Takes the object out of its parent and, with its children, out of the scene.
        public static void Destroy(GameObject obj)
        {
            obj.transform.SetParent(null);
            Unload(obj.transform);
        }

        private static void Unload(Transform transform)
        {
            GameObject.scene.Remove(transform.gameObject);
            for (int i = 0; i < transform.childCount; i++)
            {
                Unload(transform.GetChild(i));
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Only sets the flag: Unity also sends OnEnable or OnDisable, and Awake on a first
        /// activation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }

        /// <summary>
        /// Also finds inactive objects, which Unity skips.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(go => go.tag == tag);
        }

        // Calls the method of that name, public or not, on each MonoBehaviour of the object that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component is MonoBehaviour
                    ? component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    : null;
                method?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine through at once: no time passes in the stand-in.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        /// <summary>
        /// Adds parent offsets only; Unity's world position also applies the parents' rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // A new child goes last among its parent's children.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent)
            {
                return;
            }
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    // Kept as key=value lines in a small text file in the current folder, so that it outlasts a restart.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, int>();
                    foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
                    {
                        string[] pair = line.Split('=');
                        prefs[pair[0]] = int.Parse(pair[1]);
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key)
        {
            return Prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key))
            {
                Save();
            }
        }

        private static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in prefs)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FileName, lines);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    // No sound device: Play only counts that it played.
    public class AudioSource : Component
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Environment.Exit(0);
        }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are ignored; in Unity, yielding it suspends a coroutine for that long.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class Sprite : Object
    {
    }
}
