// Plain stand-in for the Unity engine: only the members that the scripts and the start call,
// written from those calls. No rendering, physics or sound output; sprites and clips are named
// placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Only objects active in the hierarchy of the loaded scene are found.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in Engine.Objects)
            {
                T found = gameObject.activeInHierarchy ? gameObject.GetComponent<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        // Every object gets a RectTransform, so UI texts and plain objects share one kind.
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is sent, and a script not yet woken gets
        /// Awake at the next frame, whereas Unity sends these during the call.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component as MonoBehaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default;
        }

        /// <summary>
        /// The transform is not in the components list, so GetComponents&lt;Component&gt;() leaves
        /// it out and GetComponent&lt;Transform&gt;() gives null, unlike Unity, where every
        /// object's Transform is one of its components.
        /// </summary>
        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        // Calls the method on every component of this object, then of each parent.
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform current = transform; current != null; current = current.parent)
            {
                foreach (Component component in current.gameObject.components.ToArray())
                {
                    foreach (MethodInfo method in component.GetType().GetMethods(Engine.Flags))
                    {
                        if (method.Name == methodName && method.GetParameters().Length <= 1)
                        {
                            received = true;
                            Engine.Call(method, component, method.GetParameters().Length == 0 ? null : new[] { value });
                            break;
                        }
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Creates the object without sending Awake or OnEnable, which Unity sends to a newly
            // created ScriptableObject.
            return Activator.CreateInstance<T>();
        }
    }

    // World position is the parent's position plus the local one; rotation and scale are the
    // object's own.
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// localPosition is kept, so the world position moves with the new parent; Unity's
        /// one-argument SetParent keeps the world position and changes the local one instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // A clip plays until another replaces it; nothing is heard.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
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

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float s = (float)Math.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        // The player ends once the current command is done; see Engine.QuitRequested.
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>
    /// Not part of Unity's API: the stand-in's player loop and scene loading, driven by the start.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        internal static string pendingScene;

        // The scenes that LoadScene may build, by name; the start fills it.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; set; }

        // Drops the loaded scene's objects and tweens, builds the named one, then wakes it up.
        public static bool Load(string sceneName)
        {
            if (!Scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build settings");
                return false;
            }
            Objects.Clear();
            DG.Tweening.Tween.running.Clear();
            SceneName = sceneName;
            loading = true;
            build();
            loading = false;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Awake(behaviour);
            }
            return true;
        }

        // Runs one frame: Start where due, then Update, then the tweens, then a requested load.
        // Returns whether a scene was loaded at its end.
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour behaviour in live)
            {
                Awake(behaviour);
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            DG.Tweening.Tween.Advance(deltaTime);
            string sceneName = pendingScene;
            pendingScene = null;
            return sceneName != null && Load(sceneName);
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            if (behaviour != null && !loading)
            {
                Awake(behaviour);
            }
        }

        // An exception in a script is logged and the loop goes on, as in the engine.
        public static void Call(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects.ToArray().SelectMany(gameObject => gameObject.GetComponents<MonoBehaviour>()).ToList();
        }

        private static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = behaviour.GetType().GetMethod(message, Flags, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method != null)
            {
                Call(method, behaviour, null);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
