// Stand-in for Unity's UnityEngine.Resources and TextAsset (engine not served here): loads from the Resources folder
// next to the build (src/Resources is copied there). Text/bytes files come back as TextAsset; a "<path>.prefab" file
// describes a prefab and a "<path>.asset" file a ScriptableObject (see EngineHost.cs); missing art is a blank placeholder of the type asked for; a missing
// TextAsset is null. The same path and type give the same asset object until Resources are reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        string m_Text;

        public TextAsset() { }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            m_Name = name;
            m_Bytes = bytes ?? new byte[0];
        }

        public string text
        {
            get
            {
                if (m_Text == null) m_Text = Decode(m_Bytes);
                return m_Text;
            }
        }

        public byte[] bytes { get { return m_Bytes; } }

        static string Decode(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode.GetString(b, 2, b.Length - 2);
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2);
            return Encoding.UTF8.GetString(b);
        }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Reset() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim().Trim('/');
            string key = type.FullName + "|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached) return cached;
            Object asset = LoadUncached(path, type);
            if ((object)asset != null) s_Cache[key] = asset;
            return asset;
        }

        static string LastPart(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        // The file for a Unity resource path (no extension): with 'kind' ".prefab" or ".asset" a description of that
        // kind, with null any other file.
        internal static string FindFile(string path, string kind)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string name = LastPart(path);
            if (!Directory.Exists(dir)) dir = FindDirIgnoreCase(Root, Path.GetDirectoryName(path) ?? "");
            if (dir == null) return null;
            string best = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                bool description = ext == ".prefab" || ext == ".asset";
                if ((kind == null ? description : ext != kind) || ext == ".meta") continue;
                string stem = Path.GetFileNameWithoutExtension(f);
                if (stem == name) return f;
                if (best == null && string.Equals(stem, name, StringComparison.OrdinalIgnoreCase)) best = f;
            }
            return best;
        }

        static string FindDirIgnoreCase(string root, string rel)
        {
            string dir = root;
            if (!Directory.Exists(dir)) return null;
            foreach (string part in rel.Replace('\\', '/').Split('/'))
            {
                if (part.Length == 0) continue;
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                if (next == null) return null;
                dir = next;
            }
            return dir;
        }

        static Object LoadUncached(string path, Type type)
        {
            string name = LastPart(path);
            if (type == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string asset = FindFile(path, ".asset");
                if (asset != null)
                {
                    ScriptableObject so = Assets.Load(asset, name);
                    return (object)so != null && type.IsInstanceOfType(so) ? so : null;
                }
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path, null);
                if (file != null) return new TextAsset(name, File.ReadAllBytes(file));
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Prefab(path);
                return prefab.GetComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.name = name;
                return so;
            }
            return Placeholder(type, name);
        }

        // One template per prefab path, whatever type it was asked for as.
        static GameObject Prefab(string path)
        {
            string key = "prefab|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached) return (GameObject)cached;
            GameObject go = Prefabs.Load(path);
            s_Cache[key] = go;
            return go;
        }

        // A blank asset of the type asked for (texture, sprite, audio clip, material, shader, font, mesh...).
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            Object o;
            try
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return null;
            }
            o.name = name;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if ((object)assetToUnload == null) return;
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> kv in s_Cache) if (ReferenceEquals(kv.Value, assetToUnload)) keys.Add(kv.Key);
            foreach (string k in keys) s_Cache.Remove(k);
        }
    }

    // Prefab descriptions: "<path>.prefab" holds one line per object, "path/below/root: Type, Type" (the root is the
    // empty path, a line starting with ':'), and lines that set a serialized field of one of its components,
    // "path/below/root: Type.field = <value>" (the component is added if the object has none; see SerializedData
    // for the values: a reference field takes the path of an object of the prefab, "" for the root, or a list of
    // paths; null keeps it null) or of the object itself, "path: GameObject.active = false" (also tag, layer).
    // Blank lines and '#' lines are ignored. The declared components' reference fields that no line sets are then
    // filled with placeholder children. The loaded prefab is a template outside the scene, a placeholder;
    // Instantiate makes the live copy.
    internal static class Prefabs
    {
        sealed class Setting
        {
            public GameObject go;
            public string type;
            public string field;
            public string value;
        }

        internal static GameObject Load(string path)
        {
            int slash = path.LastIndexOf('/');
            string name = slash < 0 ? path : path.Substring(slash + 1);
            GameObject root = new GameObject(name, true);
            root.m_Placeholder = true;
            string file = Resources.FindFile(path, ".prefab");
            if (file == null) return root;

            List<KeyValuePair<GameObject, string>> declared = new List<KeyValuePair<GameObject, string>>();
            List<Setting> settings = new List<Setting>();
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string objPath = colon < 0 ? line : line.Substring(0, colon).Trim();
                string list = colon < 0 ? "" : line.Substring(colon + 1);
                GameObject go = Object(root, objPath);
                int equals = list.IndexOf('=');
                if (equals >= 0)
                {
                    string target = list.Substring(0, equals).Trim();
                    int dot = target.LastIndexOf('.');
                    Setting s = new Setting();
                    s.go = go;
                    s.type = dot < 0 ? "" : target.Substring(0, dot);
                    s.field = target.Substring(dot + 1);
                    s.value = list.Substring(equals + 1);
                    settings.Add(s);
                    if (s.type != "GameObject") declared.Add(new KeyValuePair<GameObject, string>(go, s.type));
                    continue;
                }
                foreach (string t in list.Split(','))
                    if (t.Trim().Length > 0) declared.Add(new KeyValuePair<GameObject, string>(go, t.Trim()));
            }
            // Deepest objects first, so a script's filled fields find the children's own components.
            List<int> order = new List<int>();
            for (int i = 0; i < declared.Count; i++) order.Add(i);
            order.Sort((a, b) =>
            {
                int da = Depth(declared[a].Key), db = Depth(declared[b].Key);
                return da != db ? db.CompareTo(da) : a.CompareTo(b);
            });
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (int i in order)
            {
                GameObject go = declared[i].Key;
                Type t = TypeResolver.Find(declared[i].Value, typeof(Component));
                if (t == null || !typeof(Component).IsAssignableFrom(t))
                {
                    Debug.LogWarning("Prefab " + path + ": no component type named " + declared[i].Value);
                    continue;
                }
                if ((object)go.FindComponent(t) != null) continue;
                MonoBehaviour mb = World.AddComponent(go, t, false) as MonoBehaviour;
                if ((object)mb != null) scripts.Add(mb);
            }
            Dictionary<MonoBehaviour, List<FieldInfo>> keep = new Dictionary<MonoBehaviour, List<FieldInfo>>();
            foreach (Setting s in settings)
            {
                try
                {
                    Set(root, s, keep);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Prefab " + path + ": " + s.type + "." + s.field + ": " + e.Message);
                }
            }
            foreach (MonoBehaviour mb in scripts)
            {
                List<FieldInfo> kept;
                keep.TryGetValue(mb, out kept);
                World.FillPlaceholderFields(mb, kept);
            }
            return root;
        }

        // The object at a path below the root ("" or "." is the root), made when missing.
        static GameObject Object(GameObject root, string objPath)
        {
            objPath = objPath.Trim().Trim('/');
            if (objPath.Length == 0 || objPath == ".") return root;
            return root.m_Transform.FindPath(objPath, true).m_GameObject;
        }

        static void Set(GameObject root, Setting s, Dictionary<MonoBehaviour, List<FieldInfo>> keep)
        {
            System.Text.Json.JsonElement value = SerializedData.Parse(s.value);
            if (s.type == "GameObject")
            {
                switch (s.field)
                {
                    case "active": s.go.m_ActiveSelf = (bool)SerializedData.Read(value, typeof(bool), null); return;
                    case "tag": s.go.tag = (string)SerializedData.Read(value, typeof(string), null); return;
                    case "layer": s.go.layer = (int)SerializedData.Read(value, typeof(int), null); return;
                }
                throw new FormatException("a GameObject line sets active, tag or layer");
            }
            Type t = TypeResolver.Find(s.type, typeof(Component));
            Component c = t == null ? null : s.go.FindComponent(t);
            if ((object)c == null) throw new FormatException("no component " + s.type + " on " + s.go.name);
            FieldInfo f = SerializedData.Field(c.GetType(), s.field);
            if (f == null) throw new FormatException(c.GetType().Name + " has no field " + s.field);
            object v = SerializedData.Read(value, f.FieldType, (objPath, type) => Reference(root, objPath, type));
            f.SetValue(c, v);
            MonoBehaviour mb = c as MonoBehaviour;
            if (v == null && (object)mb != null)
            {
                if (!keep.ContainsKey(mb)) keep[mb] = new List<FieldInfo>();
                keep[mb].Add(f);
            }
        }

        // What a reference field gets for the object at a path: the object, its transform or its component of that type.
        static object Reference(GameObject root, string objPath, Type type)
        {
            GameObject go = Object(root, objPath);
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            if (type == typeof(Transform)) return go.m_Transform;
            if (!typeof(Component).IsAssignableFrom(type)) throw new FormatException("a " + type.Name + " is not an object of the prefab");
            Component c = go.GetComponent(type);
            if ((object)c == null) throw new FormatException(objPath + " has no " + type.Name);
            return c;
        }

        static int Depth(GameObject go)
        {
            int d = 0;
            for (Transform t = go.m_Transform.m_Parent; (object)t != null; t = t.m_Parent) d++;
            return d;
        }
    }

    // Asset descriptions: "<path>.asset" gives a ScriptableObject, as a Unity .asset file does: its first line names
    // the type, the rest is a JSON object of its serialized fields (see SerializedData).
    internal static class Assets
    {
        internal static ScriptableObject Load(string file, string name)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            int first = 0;
            while (first < lines.Length && (lines[first].Trim().Length == 0 || lines[first].Trim().StartsWith("#"))) first++;
            if (first == lines.Length) return null;
            Type t = TypeResolver.Find(lines[first].Trim(), typeof(ScriptableObject));
            if (t == null || t.IsAbstract)
            {
                Debug.LogWarning("Asset " + file + ": no ScriptableObject type named " + lines[first].Trim());
                return null;
            }
            ScriptableObject so = ScriptableObject.CreateInstance(t);
            so.name = name;
            string json = string.Join("\n", lines, first + 1, lines.Length - first - 1);
            if (json.Trim().Length > 0) SerializedData.ReadFields(SerializedData.Parse(json), so, null);
            return so;
        }
    }
}
