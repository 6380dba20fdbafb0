// Stand-in for Unity's scenes, prefabs and Resources: reads the plain object lists under
// stubs/Assets (one line an object, two spaces of indent a level), the assets under src/Resources,
// and the blank placeholder art and sound named in stubs/Assets/Resources/placeholders.txt.
//
//   Name [Component Component] member=value Type.member=value click=Type.Method on.Trigger=Event,Event
//   -Name            starts inactive
//   member=value     a field or property of the first listed component that has it; a value is a
//                    number, a word, "quoted text", a Sprite's name, a path A/B to an object of the
//                    same file, a comma list for an array, ~ for none
//   click=T.M        the Button calls public method M of script T (on the object, a parent, or in the file)
//   on.Trigger=...   the Animator's trigger fires these animation events in order (a number waits)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UnityEngine.Internal
{
    public static class Assets
    {
        static Dictionary<string, string> files;
        static Dictionary<string, List<string>> placeholders;
        static Dictionary<string, Type> types;
        static Dictionary<string, Object> cache;

        /// <summary>The checkout's folder: the one above stubs/Assets.</summary>
        public static string Root
        {
            get
            {
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    {
                        if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "Assets"))) return dir.FullName;
                    }
                }
                throw new DirectoryNotFoundException("stubs/Assets not found above " + Directory.GetCurrentDirectory());
            }
        }

        internal static void Reset(Assembly[] assemblies)
        {
            cache = new Dictionary<string, Object>();
            types = assemblies.SelectMany(a => a.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t))
                .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            if (files != null) return;
            string root = Root;
            files = new Dictionary<string, string>();
            foreach (var dir in new[] { Path.Combine(root, "stubs", "Assets", "Resources"), Path.Combine(root, "src", "Resources") })
            {
                foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    var key = Path.ChangeExtension(Path.GetRelativePath(dir, file), null).Replace('\\', '/').ToLowerInvariant();
                    files[key] = file;
                }
            }
            placeholders = new Dictionary<string, List<string>>();
            foreach (var line in File.ReadAllLines(files["placeholders"]).Where(l => l.Contains(':') && !l.StartsWith("#")))
            {
                var parts = line.Split(':');
                placeholders[parts[0].Trim().ToLowerInvariant()] = parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        internal static Object Load(string path, Type type)
        {
            string key = path.ToLowerInvariant();
            if (cache.TryGetValue(key + "|" + type.Name, out var cached)) return cached;
            Object result = null;
            int slash = key.LastIndexOf('/');
            string dir = slash < 0 ? "" : key.Substring(0, slash), leaf = path.Substring(slash + 1);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && files.TryGetValue(key, out var assetFile))
            {
                result = ReadScriptable(assetFile, type);
            }
            else if (type.IsAssignableFrom(typeof(GameObject)) && files.TryGetValue(key, out var prefabFile) && prefabFile.EndsWith(".txt"))
            {
                bool building = Player.BuildingAssets;
                Player.BuildingAssets = true;
                result = Parse(prefabFile).FirstOrDefault();
                Player.BuildingAssets = building;
            }
            else if (placeholders.TryGetValue(dir, out var names) && names.Contains(leaf) && (type == typeof(Object) || type == typeof(AudioClip)))
            {
                // The clip made here carries only its name, with no samples or length, whereas
                // Unity's Resources.Load returns the imported clip's audio.
                result = new AudioClip { name = leaf };
            }
            cache[key + "|" + type.Name] = result;
            return result;
        }

        internal static IEnumerable<Object> LoadAll(string path, Type type)
        {
            if (!placeholders.TryGetValue(path.ToLowerInvariant(), out var names)) return new Object[0];
            return names.Select(n =>
            {
                // This makes new objects named from the placeholder list on every enumeration, and
                // Sprites get no image; Unity's Resources.LoadAll returns the assets stored under
                // the path, such as an atlas's sliced sprites with their images.
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = n;
                if (o is Sprite sprite) sprite.source = path;
                return o;
            });
        }

        internal static List<GameObject> LoadScene(string name)
        {
            bool building = Player.BuildingAssets;
            Player.BuildingAssets = true;
            var roots = Parse(Path.Combine(Root, "stubs", "Assets", "Scenes", name + ".txt"));
            Player.BuildingAssets = building;
            return roots;
        }

        static Object ReadScriptable(string file, Type type)
        {
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('=') && !l.StartsWith("#")))
            {
                int eq = line.IndexOf('=');
                // Only public fields are found here, whereas Unity also serializes private fields
                // marked SerializeField.
                var field = type.GetField(line.Substring(0, eq).Trim());
                field.SetValue(asset, Convert(line.Substring(eq + 1).Trim(), field.FieldType, null));
            }
            return asset;
        }

        static readonly Regex LineRegex = new Regex(@"^(?<indent> *)(?<off>-)?(?<name>[^\s\[]+)\s*(\[(?<comps>[^\]]*)\])?(?<rest>.*)$");
        static readonly Regex PairRegex = new Regex("(?<key>[\\w.]+)=(?:\"(?<q>[^\"]*)\"|(?<v>\\S+))");

        static List<GameObject> Parse(string file)
        {
            var roots = new List<GameObject>();
            var all = new List<GameObject>();
            var stack = new List<GameObject>();
            var settings = new List<(GameObject go, string key, string value)>();
            foreach (var raw in File.ReadAllLines(file))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                var m = LineRegex.Match(raw);
                int depth = m.Groups["indent"].Length / 2;
                var go = new GameObject(m.Groups["name"].Value) { activeSelfField = !m.Groups["off"].Success };
                foreach (var comp in m.Groups["comps"].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!types.TryGetValue(comp, out var type)) throw new InvalidDataException(file + ": no component " + comp);
                    go.AddComponent(type);
                }
                foreach (Match pair in PairRegex.Matches(m.Groups["rest"].Value))
                {
                    settings.Add((go, pair.Groups["key"].Value, pair.Groups["q"].Success ? pair.Groups["q"].Value : pair.Groups["v"].Value));
                }
                stack.RemoveRange(depth, stack.Count - depth);
                if (depth == 0) roots.Add(go);
                else Player.Attach(go, stack[depth - 1]);
                stack.Add(go);
                all.Add(go);
            }
            foreach (var (go, key, value) in settings)
            {
                if (key == "click")
                {
                    var parts = value.Split('.');
                    var type = types[parts[0]];
                    var target = Ancestors(go).Concat(all).Select(o => o.GetComponent(type)).First(c => c != null);
                    go.GetComponent<Button>().onClick.persistent.Add((target, parts[1]));
                }
                else if (key.StartsWith("on."))
                {
                    go.GetComponent<Animator>().events[key.Substring(3)] = value.Split(',');
                }
                else
                {
                    SetMember(go, key, value, all, file);
                }
            }
            return roots;
        }

        static IEnumerable<GameObject> Ancestors(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent) yield return t.gameObject;
        }

        static void SetMember(GameObject go, string key, string value, List<GameObject> all, string file)
        {
            string typeName = key.Contains('.') ? key.Substring(0, key.IndexOf('.')) : null, member = key.Substring(key.IndexOf('.') + 1);
            foreach (var c in go.components.Where(c => typeName == null || c.GetType().Name == typeName))
            {
                var field = c.GetType().GetField(member);
                var property = c.GetType().GetProperty(member);
                if (field != null) field.SetValue(c, Convert(value, field.FieldType, all));
                else if (property != null) property.SetValue(c, Convert(value, property.PropertyType, all));
                else continue;
                return;
            }
            throw new InvalidDataException(file + ": " + go.name + " has no " + key);
        }

        static object Convert(string value, Type type, List<GameObject> all)
        {
            if (type.IsArray)
            {
                var items = value.Split(',');
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], type.GetElementType(), all), i);
                return array;
            }
            if (value == "~") return null;
            var floats = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray;
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type.IsPrimitive) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (type == typeof(Color)) { var f = floats(); return new Color(f[0], f[1], f[2], f[3]); }
            if (type == typeof(Vector3)) { var f = floats(); return new Vector3(f[0], f[1], f[2]); }
            // Each Sprite member gets its own new Sprite holding just the name, so two members
            // naming one sprite get different objects; in a Unity scene both would reference the
            // same imported sprite.
            if (type == typeof(Sprite)) return new Sprite { name = value };
            var parts = value.Split('/');
            var target = all.FirstOrDefault(o => Ancestors(o).Take(parts.Length).Select(a => a.name).Reverse().SequenceEqual(parts))
                ?? throw new InvalidDataException("no object " + value);
            return type == typeof(GameObject) ? target : (object)target.GetComponent(type);
        }
    }
}
