// Stand-in for the Unity player loop: the frame loop (Start, Update, coroutines, Invoke, tweens,
// animation events, Destroy at the end of the frame, scene loads), object activation, and the
// settings a phone would give (language, platform, network, where PlayerPrefs are kept).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using DG.Tweening;

namespace UnityEngine.Internal
{
    public class Settings
    {
        public SystemLanguage Language = SystemLanguage.Japanese;
        public bool Android;
        public bool Online = true;
        public string PrefsFile = "playerprefs.json";
        public string AdConfigFile;
        public TextWriter Output = Console.Out;
    }

    public static class Player
    {
        public const float FrameTime = 1f / 30f;
        const float BusyLimit = 120f;

        public static Settings Settings = new Settings();
        internal static bool BuildingAssets;
        internal static string PendingScene;

        class Scheduled
        {
            public float at;
            public Action action;
            public Component owner;
            public bool evenIfInactive;
        }

        static List<GameObject> roots = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Scheduled> scheduled = new List<Scheduled>();
        static List<Tween> tweens = new List<Tween>();
        static List<Object> destroyQueue = new List<Object>();
        static int frame;
        static List<(FieldInfo field, object value)> statics;

        /// <summary>Starts the program afresh, as a new launch on the phone: static state back to launch values.</summary>
        public static void Start(Settings settings, Assembly game)
        {
            var assemblies = new[] { game, typeof(Player).Assembly };
            if (statics == null)
            {
                statics = new List<(FieldInfo, object)>();
                var types = assemblies.SelectMany(a => a.GetTypes())
                    .Where(t => t.Namespace != typeof(Player).Namespace && !t.Name.Contains('<') && !t.IsGenericTypeDefinition)
                    .SelectMany(t => new[] { t, t.BaseType }).Where(t => t != null && !t.ContainsGenericParameters && assemblies.Contains(t.Assembly)).Distinct();
                foreach (var f in types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null)));
                }
            }
            foreach (var (field, value) in statics)
            {
                field.SetValue(null, value);
            }
            Settings = settings;
            roots = new List<GameObject>();
            coroutines = new List<Coroutine>();
            scheduled = new List<Scheduled>();
            tweens = new List<Tween>();
            destroyQueue = new List<Object>();
            PendingScene = null;
            frame = 0;
            Assets.Reset(assemblies);
            LoadPrefs();
        }

        public static void Print(string kind, string text) { Settings.Output.WriteLine("[" + kind + "] " + text); }

        public static bool Idle
        {
            get { return PendingScene == null && destroyQueue.Count == 0 && coroutines.Count == 0 && scheduled.Count == 0 && tweens.Count == 0; }
        }

        /// <summary>Runs a frame and at least minSeconds of frames, then (when settle) on until nothing is pending.</summary>
        public static void Run(float minSeconds, bool settle = true)
        {
            float end = Time.time + minSeconds, limit = Time.time + minSeconds + BusyLimit;
            do
            {
                if (Time.time > limit)
                {
                    Print("host", "still busy after " + BusyLimit + " s; stopped waiting");
                    return;
                }
                Step();
            }
            while (Time.time < end - 0.0001f || (settle && !Idle));
        }

        public static void Step()
        {
            frame++;
            // Every frame advances game time by exactly 1/30 s times timeScale, however long the
            // frame's code takes; in Unity, deltaTime comes from the real time between frames and
            // varies.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && b.awoken && b.enabled).ToList())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                CallMessage(b, "Start", null);
            }
            foreach (var b in behaviours.Where(b => b.started))
            {
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) CallMessage(b, "Update", null);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if ((co.waitingFor == null || co.waitingFor.done) && Time.time + 0.0001f >= co.resumeAt && co.lastFrame != frame) Advance(co);
                if (co.done) coroutines.Remove(co);
            }
            foreach (var s in scheduled.Where(s => s.at <= Time.time + 0.0001f).ToList())
            {
                scheduled.Remove(s);
                if (s.owner is null || (!s.owner.destroyed && (s.evenIfInactive || s.owner.gameObject.activeInHierarchy))) Guard(s.action);
            }
            foreach (var tween in tweens.ToList())
            {
                if (tween.target.destroyed)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                float t = tween.duration <= 0 ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t >= 1f)
                {
                    tweens.Remove(tween);
                    if (tween.onComplete != null) Guard(tween.onComplete);
                }
            }
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (PendingScene != null)
            {
                string name = PendingScene;
                PendingScene = null;
                foreach (var root in roots.Where(r => !r.persistent).ToList())
                {
                    DestroyNow(root);
                }
                Print("scene", name);
                foreach (var root in Assets.LoadScene(name))
                {
                    AddRoot(root);
                }
                foreach (var root in roots.ToList())
                {
                    if (!root.persistent && root.activeInHierarchy) Activate(root);
                }
            }
        }

        // ---- objects

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
            go.inScene = true;
        }

        /// <summary>Every active object of the loaded scenes, parents before children, in hierarchy order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            void Walk(GameObject go)
            {
                if (!go.activeInHierarchy) return;
                list.Add(go);
                foreach (var child in go.transform.children.ToList()) Walk(child.gameObject);
            }
            foreach (var root in roots.ToList()) Walk(root);
            return list;
        }

        /// <summary>An active object by name, or by a path "A/B" of its last names; the first or the last one found.</summary>
        public static GameObject Find(string path, bool last = false)
        {
            var parts = path.Split('/');
            var found = ActiveObjects().Where(go =>
            {
                var t = go.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                {
                    if (t == null || t.name != parts[i]) return false;
                }
                return true;
            });
            return last ? found.LastOrDefault() : found.FirstOrDefault();
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Enable(mb);
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (go.activeInHierarchy && child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) CallMessage(mb, "OnDisable", null);
                StopCoroutines(mb);
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            bool was = t.gameObject.activeInHierarchy;
            if (t.parentField != null) t.parentField.children.Remove(t);
            else roots.Remove(t.gameObject);
            t.parentField = parent;
            if (parent != null) parent.children.Add(t);
            else AddRoot(t.gameObject);
            ActiveChanged(t.gameObject, was);
        }

        internal static void Destroy(Object o)
        {
            if (o && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                void Kill(GameObject g)
                {
                    foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                    foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken)) CallMessage(mb, "OnDestroy", null);
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                Kill(go);
                var parent = go.transform.parentField;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnDisable", null);
                    CallMessage(mb, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        /// <summary>Clones an object with its children and components; Awake and OnEnable run before it returns.</summary>
        internal static Object Instantiate(Object original)
        {
            if (original is Component comp)
            {
                var copy = (GameObject)Instantiate(comp.gameObject);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            bool building = BuildingAssets;
            BuildingAssets = true;
            var clone = CloneTree(source, map);
            BuildingAssets = building;
            clone.name = source.name + "(Clone)";
            object Remap(object v)
            {
                if (v is Object o && map.TryGetValue(o, out var mapped)) return mapped;
                if (v is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i)), i);
                    return result;
                }
                return v;
            }
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                ((Component)pair.Value).CopyFrom((Component)pair.Key, Remap);
            }
            AddRoot(clone);
            if (clone.activeInHierarchy) Activate(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { activeSelfField = source.activeSelfField };
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                Attach(CloneTree(child.gameObject, map), clone);
            }
            return clone;
        }

        internal static void Attach(GameObject child, GameObject parent)
        {
            child.transform.parentField = parent.transform;
            parent.transform.children.Add(child.transform);
        }

        internal static bool IsSerialized(Type t)
        {
            if (t.IsArray) return IsSerialized(t.GetElementType());
            // This stub treats fewer types as serialized than Unity does; Unity also serializes
            // fields such as List<T>, Vector2, Quaternion and [Serializable] classes.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Color) || typeof(Object).IsAssignableFrom(t);
        }

        // ---- calls by name

        static MethodInfo FindMethod(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        static void CallMessage(Component target, string method, object value)
        {
            var m = FindMethod(target.GetType(), method);
            if (m == null) return;
            var result = Invoke(target, m, value);
            if (method == "Start" && result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
        }

        static object Invoke(Component target, MethodInfo m, object value)
        {
            object result = null;
            Guard(() => result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
            return result;
        }

        /// <summary>Calls a method by name on one script (Invoke, a button's wired handler).</summary>
        internal static void Call(Component target, string method)
        {
            if (target.destroyed) return;
            var m = FindMethod(target.GetType(), method);
            if (m == null) Print("error", target.GetType().Name + " has no method " + method);
            else Invoke(target, m, null);
        }

        /// <summary>Calls a method by name on every script of an object (animation events, native messages).</summary>
        internal static void SendMessage(GameObject go, string method, object value)
        {
            // A method that no script on the object has is skipped without a message; Unity logs
            // an error for an animation event or a SendMessage that no script receives.
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) CallMessage(mb, method, value);
        }

        /// <summary>Sends a message to every active script, as the player does for OnApplicationFocus.</summary>
        public static void Broadcast(string method, object value)
        {
            foreach (var go in ActiveObjects()) SendMessage(go, method, value);
        }

        /// <summary>Runs engine-called code as Unity does: an exception is printed and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                // Only the top frame of the stack trace is printed; Unity's log keeps the whole
                // trace.
                var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Print("exception", e.GetType().Name + ": " + e.Message + " " + at);
            }
        }

        // ---- coroutines, Invoke, tweens

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Print("error", "Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            if (co.done) coroutines.Remove(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = frame;
            co.waitingFor = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator inner)
                {
                    co.stack.Push(inner);
                    continue;
                }
                // Any other yielded value, null included, resumes on the next frame. In Unity,
                // WaitForEndOfFrame resumes later in the same frame, and a yielded AsyncOperation
                // waits until the operation is done.
                co.resumeAt = yielded is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                co.waitingFor = yielded as Coroutine;
                return;
            }
            co.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Runs an action after a delay; with an owner it is dropped once the owner is destroyed.</summary>
        public static void Schedule(float delay, Action action, Component owner = null, bool evenIfInactive = true)
        {
            scheduled.Add(new Scheduled { at = Time.time + delay, action = action, owner = owner, evenIfInactive = evenIfInactive });
        }

        internal static Tween AddTween(Object target, float duration, Action<float> apply)
        {
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        // ---- PlayerPrefs file

        class PrefsFile
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        static void LoadPrefs()
        {
            var file = File.Exists(Settings.PrefsFile) ? JsonSerializer.Deserialize<PrefsFile>(File.ReadAllText(Settings.PrefsFile)) : new PrefsFile();
            PlayerPrefs.ints = file.ints ?? new Dictionary<string, int>();
            PlayerPrefs.strings = file.strings ?? new Dictionary<string, string>();
        }

        internal static void SavePrefs()
        {
            File.WriteAllText(Settings.PrefsFile, JsonSerializer.Serialize(new PrefsFile { ints = PlayerPrefs.ints, strings = PlayerPrefs.strings }));
        }
    }
}
