// Stand-in for the Unity engine: Resources, AssetBundle, ScriptableObject and TextAsset.
// Engine assets that the game needs ship as plain data: a JSON file of the asset's serialized fields, with
// "$type" naming its class ("$id"/"$ref" share one object inside a file). Resources.Load("a/b") reads
// <content>/Resources/a/b.json (or .txt/.xml/.bytes as a TextAsset). An asset bundle is a JSON file
// {"assets": {"name": {...}}}. A prefab, sprite or clip that is not shipped loads as a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            Engine.InitSerializedFields(o);
            return o;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        internal static void ResetCache() { s_Cache.Clear(); }

        static string Root { get { return Path.Combine(Engine.ContentRoot, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            var key = path + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out var hit) && hit) return hit;
            // A path with no shipped file does not always give null as Unity's Resources.Load
            // does: LoadFile falls back to DataFile.Placeholder, which yields a blank placeholder
            // for Object, GameObject and component types and a blank asset for other engine types
            // it can construct; only ScriptableObject types and types it cannot construct still
            // come back null.
            var o = LoadFile(Path.Combine(Root, path), type, Path.GetFileName(path));
            s_Cache[key] = o;
            return o;
        }

        /// <summary>
        /// Loads at once and sets asset before the request is returned, whereas Unity loads in the
        /// background and fills asset only when the request completes.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                return Directory.GetFiles(dir).Select(f => LoadFile(Path.ChangeExtension(f, null), type, Path.GetFileNameWithoutExtension(f))).Where(type.IsInstanceOfType).ToArray();
            var single = Load(path, type);
            return File.Exists(Path.Combine(Root, path + ".json")) && type.IsInstanceOfType(single) ? new[] { single } : new Object[0];
        }

        /// <summary>
        /// Frees nothing and only returns a new AsyncOperation; Unity unloads the assets that
        /// nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static Object LoadFile(string pathNoExt, Type type, string name)
        {
            if (File.Exists(pathNoExt + ".json"))
                return type == typeof(TextAsset) ? new TextAsset(File.ReadAllBytes(pathNoExt + ".json")) { name = name }
                    : DataFile.Read(File.ReadAllText(pathNoExt + ".json"), type, name);
            foreach (var ext in new[] { ".txt", ".xml", ".bytes", ".csv" })
                if (File.Exists(pathNoExt + ext) && type.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllBytes(pathNoExt + ext)) { name = name };
            return DataFile.Placeholder(type, name);
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleManifest : Object { }

    public sealed class AssetBundle : Object
    {
        Dictionary<string, JsonElement> m_Assets = new Dictionary<string, JsonElement>();
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            var b = new AssetBundle();
            // Bytes that are not valid JSON give an empty bundle here, not the null that Unity's
            // LoadFromMemory gives for data it cannot read; JSON without an "assets" object gives
            // an empty bundle too.
            try
            {
                using var doc = JsonDocument.Parse(binary);
                if (doc.RootElement.TryGetProperty("assets", out var assets))
                    foreach (var p in assets.EnumerateObject()) b.m_Assets[p.Name] = p.Value.Clone();
            }
            catch (JsonException) { }
            return b;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            var b = LoadFromMemory(File.ReadAllBytes(path));
            b.name = Path.GetFileNameWithoutExtension(path);
            return b;
        }

        /// <summary>
        /// Loads synchronously, so the bundle is on the request from the start, where Unity fills
        /// assetBundle once the background load completes.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) }; }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name, Type type)
        {
            var key = name + "|" + type.FullName;
            if (m_Loaded.TryGetValue(key, out var o) && o) return o;
            // A name the bundle does not hold gives a placeholder, as Resources.LoadFile does,
            // where Unity's LoadAsset gives null.
            o = m_Assets.TryGetValue(name, out var json) ? DataFile.Read(json.GetRawText(), type, name) : DataFile.Placeholder(type, name);
            m_Loaded[key] = o;
            return o;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var a = LoadAsset(name, type);
            return new AssetBundleRequest { asset = a, allAssets = new[] { a } };
        }

        public Object[] LoadAllAssets(Type type)
        {
            return m_Assets.Keys.Select(k => LoadAsset(k, type)).Where(type.IsInstanceOfType).ToArray();
        }
        public AssetBundleRequest LoadAllAssetsAsync(Type type) { return new AssetBundleRequest { allAssets = LoadAllAssets(type) }; }

        /// <summary>
        /// The argument is ignored: objects already loaded stay alive either way, whereas Unity
        /// destroys them when it is true; clearing m_Loaded only makes later loads build new
        /// objects.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { m_Loaded.Clear(); m_Destroyed = true; }
    }

    // Reads the stand-in's plain data: JSON of an asset's serialized fields into a new object.
    static class DataFile
    {
        internal static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = a.GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        internal static Object Read(string json, Type requested, string name)
        {
            using var doc = JsonDocument.Parse(json);
            var ids = new Dictionary<string, object>();
            var root = doc.RootElement;
            // Assets of one path and different types (in Unity a .asset and a .prefab of one name): an array, read by type.
            if (root.ValueKind == JsonValueKind.Array)
            {
                root = root.EnumerateArray().FirstOrDefault(x => Fits(x, requested));
                if (root.ValueKind == JsonValueKind.Undefined) return Placeholder(requested, name);
            }
            var o = ReadValue(root, requested, ids) as Object;
            if (o != null && string.IsNullOrEmpty(o.name)) o.name = name;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(requested)) return go.GetComponent(requested);
            return o;
        }

        static bool Fits(JsonElement e, Type requested)
        {
            var t = e.TryGetProperty("$type", out var tn) ? FindType(tn.GetString()) : null;
            return t != null && (requested.IsAssignableFrom(t) || t == typeof(GameObject) && typeof(Component).IsAssignableFrom(requested));
        }

        // A shipped prefab: {"$type": "UnityEngine.GameObject", "name", "tag", "layer", "active", "placeholder",
        // "localPosition", "localEulerAngles", "localScale", "components": [{"$type", fields...}], "children": [...]}.
        static GameObject ReadGameObject(JsonElement e, Transform parent, Dictionary<string, object> ids, List<KeyValuePair<object, JsonElement>> fields)
        {
            var was = Engine.CreatingAssets;
            Engine.CreatingAssets = true;
            try
            {
                var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject",
                    !e.TryGetProperty("active", out var a) || a.ValueKind != JsonValueKind.False);
                go.m_Placeholder = e.TryGetProperty("placeholder", out var ph) && ph.ValueKind == JsonValueKind.True;
                if (parent != null) go.transform.SetParent(parent, false);
                if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
                if (e.TryGetProperty("layer", out var layer)) go.layer = layer.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(layer.GetString()) : layer.GetInt32();
                if (e.TryGetProperty("localPosition", out var lp)) go.transform.localPosition = (Vector3)ReadValue(lp, typeof(Vector3), ids);
                if (e.TryGetProperty("localEulerAngles", out var le)) go.transform.localEulerAngles = (Vector3)ReadValue(le, typeof(Vector3), ids);
                if (e.TryGetProperty("localScale", out var ls)) go.transform.localScale = (Vector3)ReadValue(ls, typeof(Vector3), ids);
                if (e.TryGetProperty("$id", out var id)) ids[id.GetString()] = go;
                if (e.TryGetProperty("components", out var comps))
                    foreach (var c in comps.EnumerateArray())
                    {
                        var type = FindType(c.GetProperty("$type").GetString()) ?? throw new ArgumentException("unknown component " + c.GetProperty("$type").GetString());
                        var comp = go.AddComponentInternal(type, true);
                        if (c.TryGetProperty("$id", out var cid)) ids[cid.GetString()] = comp;
                        fields.Add(new KeyValuePair<object, JsonElement>(comp, c));
                    }
                if (e.TryGetProperty("children", out var children))
                    foreach (var c in children.EnumerateArray()) ReadGameObject(c, go.transform, ids, fields);
                return go;
            }
            finally { Engine.CreatingAssets = was; }
        }

        static void ReadFields(object target, JsonElement e, Dictionary<string, object> ids)
        {
            var fields = AllFields(target.GetType());
            foreach (var p in e.EnumerateObject())
            {
                if (p.Name.StartsWith("$")) continue;
                var f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f != null) f.SetValue(target, ReadValue(p.Value, f.FieldType, ids));
            }
        }

        // A blank stand-in for an engine asset that is not shipped.
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var was = Engine.CreatingAssets;
                Engine.CreatingAssets = true;
                try
                {
                    var go = new GameObject(name) { m_Placeholder = true };
                    return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
                }
                finally { Engine.CreatingAssets = was; }
            }
            return typeof(ScriptableObject).IsAssignableFrom(type) ? null : Engine.BlankAsset(type, name);
        }

        static object ReadValue(JsonElement e, Type type, Dictionary<string, object> ids)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$ref", out var r)) return ids.TryGetValue(r.GetString(), out var v) ? v : null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.True;
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? e.GetString() : (object)e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                var items = e.EnumerateArray().Select(x => ReadValue(x, type.GetElementType(), ids)).ToList();
                var arr = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in e.EnumerateArray()) list.Add(ReadValue(x, type.GetGenericArguments()[0], ids));
                return list;
            }
            if (e.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(type))
                return Placeholder(type, e.GetString());
            if (e.ValueKind != JsonValueKind.Object) return null;

            var actual = type;
            if (e.TryGetProperty("$type", out var tn)) actual = FindType(tn.GetString()) ?? type;
            if (actual == typeof(GameObject) && (e.TryGetProperty("components", out _) || e.TryGetProperty("children", out _)))
            {
                var pending = new List<KeyValuePair<object, JsonElement>>();
                var prefab = ReadGameObject(e, null, ids, pending);
                foreach (var p in pending) ReadFields(p.Key, p.Value, ids);
                return prefab;
            }
            object target;
            if (typeof(ScriptableObject).IsAssignableFrom(actual)) target = ScriptableObject.CreateInstance(actual);
            else if (typeof(Object).IsAssignableFrom(actual) && (actual == typeof(GameObject) || typeof(Component).IsAssignableFrom(actual) || actual == typeof(Object)))
                target = Placeholder(actual, e.TryGetProperty("name", out var pn) ? pn.GetString() : "");
            else target = Activator.CreateInstance(actual, true);
            if (e.TryGetProperty("$id", out var id)) ids[id.GetString()] = target;
            if (target is Object uo && e.TryGetProperty("name", out var nm)) uo.name = nm.GetString();
            if (target is GameObject) return target;
            ReadFields(target, e, ids);
            return target;
        }

        static List<FieldInfo> AllFields(Type t)
        {
            var list = new List<FieldInfo>();
            for (; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return list;
        }
    }
}
