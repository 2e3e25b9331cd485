// Stand-in for Unity's UnityEngine.Resources and TextAsset (engine not served here): loads from the Resources folder
// next to the build (src/Resources is copied there). Text/bytes files come back as TextAsset; a "<path>.prefab" file
// describes a prefab (see EngineHost.cs); missing art is a blank placeholder of the type asked for; a missing
// TextAsset is null. The same path and type give the same asset object until Resources are reset.
using System;
using System.Collections.Generic;
using System.IO;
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

        // The file for a Unity resource path (no extension); prefab descriptions only when 'prefab', else anything else.
        internal static string FindFile(string path, bool prefab)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string name = LastPart(path);
            if (!Directory.Exists(dir)) dir = FindDirIgnoreCase(Root, Path.GetDirectoryName(path) ?? "");
            if (dir == null) return null;
            string best = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                bool isPrefab = f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase);
                if (isPrefab != prefab || f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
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
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path, false);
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
    // empty path, a line starting with ':'); blank lines and '#' lines are ignored. The loaded prefab is a template
    // outside the scene, a placeholder; Instantiate makes the live copy.
    internal static class Prefabs
    {
        internal static GameObject Load(string path)
        {
            int slash = path.LastIndexOf('/');
            string name = slash < 0 ? path : path.Substring(slash + 1);
            GameObject root = new GameObject(name, true);
            root.m_Placeholder = true;
            string file = Resources.FindFile(path, true);
            if (file == null) return root;

            List<KeyValuePair<GameObject, string[]>> entries = new List<KeyValuePair<GameObject, string[]>>();
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string objPath = colon < 0 ? line : line.Substring(0, colon).Trim();
                string list = colon < 0 ? "" : line.Substring(colon + 1);
                GameObject go = objPath.Length == 0 ? root : root.m_Transform.FindPath(objPath, true).m_GameObject;
                List<string> types = new List<string>();
                foreach (string t in list.Split(','))
                    if (t.Trim().Length > 0) types.Add(t.Trim());
                entries.Add(new KeyValuePair<GameObject, string[]>(go, types.ToArray()));
            }
            // Deepest objects first, so a script's fields find the children's own components.
            List<int> order = new List<int>();
            for (int i = 0; i < entries.Count; i++) order.Add(i);
            order.Sort((a, b) =>
            {
                int da = Depth(entries[a].Key), db = Depth(entries[b].Key);
                return da != db ? db.CompareTo(da) : a.CompareTo(b);
            });
            foreach (int i in order)
            {
                GameObject go = entries[i].Key;
                foreach (string typeName in entries[i].Value)
                {
                    Type t = TypeResolver.Find(typeName, typeof(Component));
                    if (t == null || !typeof(Component).IsAssignableFrom(t))
                    {
                        Debug.LogWarning("Prefab " + path + ": no component type named " + typeName);
                        continue;
                    }
                    if ((object)go.FindComponent(t) != null) continue;
                    go.AddComponent(t);
                }
            }
            return root;
        }

        static int Depth(GameObject go)
        {
            int d = 0;
            for (Transform t = go.m_Transform.m_Parent; (object)t != null; t = t.m_Parent) d++;
            return d;
        }
    }
}
