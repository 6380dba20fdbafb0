// Stand-in for the Unity engine (UnityEngine): a plain replacement for the members the game's
// scripts call, with the engine rules they rely on (destroyed objects equal null, Destroy waits for
// the end of the frame, Instantiate runs Awake and OnEnable before it returns, Find sees only active
// objects, coroutines stop with their object). Nothing is drawn; the frame loop is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Returns the bare name, while Unity's Object.ToString also appends the type in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Player.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            // Marks the root of whatever hierarchy the object sits in as persistent; Unity honours
            // DontDestroyOnLoad only for root objects and their components, warning and doing
            // nothing for a child.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static Object Instantiate(Object original) { return Player.Instantiate(original); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Player.Instantiate(original); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            return Player.ActiveObjects().SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, persistent, inScene;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            if (!Player.BuildingAssets)
            {
                Player.AddRoot(this);
            }
        }

        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfField) return false;
                return transform.parentField == null ? inScene : transform.parentField.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            Player.ActiveChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb)
            {
                Player.Enable(mb);
            }
            return c;
        }

        public void SendMessage(string methodName, object value) { Player.SendMessage(this, methodName, value); }

        public static GameObject Find(string name) { return Player.Find(name); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        /// <summary>Copies what Unity serializes (public and [SerializeField] fields) from a clone's source.</summary>
        internal virtual void CopyFrom(Component source, Func<object, object> remap)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Player.IsSerialized(f.FieldType))
                    {
                        f.SetValue(this, remap(f.GetValue(source)));
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so turning it off or on calls no OnDisable or OnEnable as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { Player.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { Player.Schedule(time, () => Player.Call(this, methodName), this, true); }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Transform parent { get { return parentField; } }
        public int childCount { get { return children.Count; } }
        public Transform root { get { return parentField == null ? this : parentField.root; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// worldPositionStays is ignored and localPosition stays as it was, whereas Unity, when it
        /// is true, changes the local position to keep the world position.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) { Player.Reparent(this, parent); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal override void CopyFrom(Component source, Func<object, object> remap) { localPosition = ((Transform)source).localPosition; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal int lastFrame;
        internal Coroutine waitingFor;
        internal bool done;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Print("log", message?.ToString()); }
        public static void LogWarning(object message) { Player.Print("warning", message?.ToString()); }
        public static void LogError(object message) { Player.Print("error", message?.ToString()); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxEditor = 16 }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Player.Settings.Android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor; } }
        public static bool isEditor { get { return !Player.Settings.Android; } }
        public static SystemLanguage systemLanguage { get { return Player.Settings.Language; } }

        public static NetworkReachability internetReachability
        {
            get { return Player.Settings.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Player.Print("url", url); }
    }

    /// <summary>Saved values, kept in the JSON file the settings name; written on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { strings[key] = value; }
        public static void DeleteAll() { ints.Clear(); strings.Clear(); }
        public static void Save() { Player.SavePrefs(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }
        public static T Load<T>(string path) where T : Object { return (T)Assets.Load(path, typeof(T)); }
        public static T[] LoadAll<T>(string path) where T : Object { return Assets.LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
    }

    /// <summary>A blank placeholder picture, known by its name and the atlas or asset it came from.</summary>
    public class Sprite : Object
    {
        internal string source;
    }

    /// <summary>A blank placeholder sound, known by its name.</summary>
    public class AudioClip : Object { }

    public class ScriptableObject : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            var s = (SpriteRenderer)source;
            sprite = s.sprite;
            color = s.color;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null) Player.Print("bgm", clip.name);
        }

        /// <summary>
        /// volumeScale is ignored and nothing plays; Unity scales the one-shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            if (sound != null) Player.Print("se", sound.name);
        }

        public void Stop()
        {
            if (isPlaying) Player.Print("bgm", "stopped " + clip.name);
            isPlaying = false;
        }
    }

    /// <summary>
    /// Plays no motion: a trigger fires, in order, the animation events the scene or prefab lists for
    /// it, on the scripts of the animator's object; "+Child" shows a child, a number waits.
    /// </summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, string[]> events = new Dictionary<string, string[]>();

        public void SetTrigger(string name)
        {
            if (!gameObject.activeInHierarchy || !events.TryGetValue(name, out var steps)) return;
            float at = 0f;
            foreach (var step in steps)
            {
                if (float.TryParse(step, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var wait))
                {
                    at += wait;
                    continue;
                }
                at += 0.5f;
                if (step.StartsWith("+")) Player.Schedule(at, () => transform.Find(step.Substring(1)).gameObject.SetActive(true), this, false);
                else Player.Schedule(at, () => Player.SendMessage(gameObject, step, null), this, false);
            }
        }

        internal override void CopyFrom(Component source, Func<object, object> remap) { events = ((Animator)source).events; }
    }
}
