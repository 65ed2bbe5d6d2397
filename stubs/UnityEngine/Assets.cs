// Stand-in for the Unity engine's assets: Resources.Load reads a view (a prefab, as JSON), a
// placeholder sprite or sound from the Resources folder; Instantiate copies a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly HashSet<string> internals = new HashSet<string> { "instanceId", "destroyed", "objectName", "owner", "parent_", "children", "awoken", "started", "lastFrame" };

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.Namespace?.StartsWith("System") != true;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            // All instance fields are gathered, private ones included whether or not they carry
            // SerializeField, so a copy gets values that Unity's Instantiate would leave at their
            // defaults.
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!internals.Contains(f.Name) && !f.IsNotSerialized && Serializable(f.FieldType)) yield return f;
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e: return e.CloneWith(map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(Copy(x, map));
                    return list;
                // An instance of a [Serializable] class is handed over as the same reference, so
                // the original and the copy share it, whereas Unity's Instantiate gives the copy
                // its own instance.
                default: return v;
            }
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { activeSelf_ = src.activeSelf_ };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.AttachTo(go.transform);
            }
            return go;
        }

        /// <summary>A copy of a hierarchy, outside the scene, with references into it pointing to the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                foreach (var f in Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
            return root;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var root = Copy(original);
            root.name = original.name + "(Clone)";
            root.isAsset = false;
            if (parent != null) root.transform.AttachTo(parent);
            else Engine.roots.Add(root.transform);
            root.activeSelf_ = false;
            root.SetActive(original.activeSelf_);
            return root;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var o)) return o;
            var file = Path.Combine(Folder, path);
            // The image and sound files are never read: a .png gives a sprite on a new 1x1 texture
            // and a .wav a clip that carries only its name, where Unity loads the actual pixels
            // and samples.
            if (File.Exists(file + ".json")) o = ViewLoader.Load(file + ".json");
            else if (File.Exists(file + ".png")) o = new Sprite { name = Path.GetFileName(path), texture = new Texture2D(1, 1) };
            else if (File.Exists(file + ".wav")) o = new AudioClip { name = Path.GetFileName(path) };
            return cache[path] = o;
        }
        /// <summary>
        /// The file is chosen by extension, .json first, before T is checked, so a view file hides
        /// a sprite or clip at the same path and this gives null, while Unity picks the asset that
        /// matches T.
        /// </summary>
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// The type is ignored, so this can return an asset of another type, where Unity returns
        /// only one of the requested type.
        /// </summary>
        public static Object Load(string path, Type type) => Load(path);
        /// <summary>
        /// Does nothing and returns nothing, while Unity frees unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Reads a view file: { "name", "active", "components": { Type: { member: value } }, "children": [ ... ] }.</summary>
    internal static class ViewLoader
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static Type ComponentType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return types[name] = t ?? throw new Exception("view: no component type " + name);
        }

        internal static GameObject Load(string file)
        {
            var settings = new List<Action>();
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            GameObject root = null;
            root = Build(doc.RootElement.Clone(), null, () => root, settings);
            foreach (var s in settings) s();
            return root;
        }

        static GameObject Build(JsonElement e, Transform parent, Func<GameObject> root, List<Action> settings)
        {
            if (e.TryGetProperty("view", out var view))
            {
                // A view placed inside another, as a prefab instance in a scene: its own copy, with its own name and active state.
                var nested = Cloner.Copy((GameObject)Resources.Load(view.GetString()));
                if (e.TryGetProperty("name", out var n)) nested.name = n.GetString();
                if (e.TryGetProperty("active", out var act)) nested.activeSelf_ = act.GetBoolean();
                nested.transform.AttachTo(parent);
                return nested;
            }
            var go = new GameObject(e.GetProperty("name").GetString(), true);
            if (e.TryGetProperty("active", out var a)) go.activeSelf_ = a.GetBoolean();
            if (parent != null) go.transform.AttachTo(parent);
            if (e.TryGetProperty("components", out var comps))
                foreach (var p in comps.EnumerateObject())
                {
                    var type = ComponentType(p.Name);
                    var c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.components.FirstOrDefault(x => x.GetType() == type);
                    if (c == null) { c = (Component)Activator.CreateInstance(type, true); c.Attach(go); go.components.Add(c); }
                    foreach (var m in p.Value.EnumerateObject())
                    {
                        var member = m; var comp = c;
                        settings.Add(() => Set(comp, member.Name, member.Value, root()));
                    }
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray()) Build(ch, go.transform, root, settings);
            return go;
        }

        static void Set(Component c, string name, JsonElement value, GameObject root)
        {
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var f = t.GetField(name, all);
                if (f != null) { f.SetValue(c, Convert(value, f.FieldType, root, f.GetValue(c))); return; }
                var p = t.GetProperty(name, all);
                if (p != null) { p.SetValue(c, Convert(value, p.PropertyType, root, p.GetValue(c))); return; }
            }
            Console.Error.WriteLine($"view {root.name}: {c.GetType().Name} has no member {name}");
        }

        internal static object Convert(JsonElement v, Type type, GameObject root, object current)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (current is UnityEventBase ev)
            {
                foreach (var call in v.EnumerateArray())
                    ev.AddPersistent(Resolve(call.GetProperty("target").GetString(), typeof(GameObject), root) as GameObject,
                        call.GetProperty("method").GetString(), call.TryGetProperty("arg", out var arg) ? Plain(arg) : null);
                return ev;
            }
            if (typeof(Sprite).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type))
                return Resources.Load(v.GetString());
            if (typeof(Object).IsAssignableFrom(type)) return Resolve(v.GetString(), type, root);
            if (type.IsArray)
            {
                var items = v.EnumerateArray().Select(x => Convert(x, type.GetElementType(), root, null)).ToList();
                var arr = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in v.EnumerateArray()) list.Add(Convert(x, type.GetGenericArguments()[0], root, null));
                return list;
            }
            return v.Deserialize(type, options);
        }

        static object Plain(JsonElement v) => v.ValueKind switch
        {
            JsonValueKind.Number => v.TryGetInt32(out var i) ? i : (object)v.GetSingle(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => v.GetString(),
        };

        static Object Resolve(string path, Type type, GameObject root)
        {
            var t = path == "" ? root.transform : root.transform.Find(path);
            if (t == null) { Console.Error.WriteLine($"view {root.name}: no object at {path}"); return null; }
            if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
            if (typeof(Transform).IsAssignableFrom(type)) return t;
            var c = t.gameObject.GetComponent(type);
            if (c == null) Console.Error.WriteLine($"view {root.name}: no {type.Name} at {path}");
            return c;
        }
    }
}
