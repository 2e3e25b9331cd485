using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's assets and scenes. Every asset loaded with Load is counted against the objects
/// that use it; when the last user is removed, a Normal asset is let go. Both patterns read the
/// shipped Resources files: the AssetBundle pattern differs only in how callers that check it
/// load their prefabs (through ABsManager).
/// </summary>
public class ResManager : MonoBehaviour
{
    public enum Pattern
    {
        AssetBundle,
        Resources,
    }

    public delegate void loadFinishCallback();

    class Entry
    {
        public Object asset;
        public ObjectState.State state;
        public HashSet<object> users = new HashSet<object>();
    }

    private static ResManager instance;
    private static readonly Dictionary<string, Entry> loaded = new Dictionary<string, Entry>();
    private static loadFinishCallback loadSceneCallback;

    public Pattern m_pattern = Pattern.Resources;

    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("ResManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ResManager>();
            }
            return instance;
        }
    }

    public void Init(Pattern pattern)
    {
        m_pattern = pattern;
    }

    /// <summary>
    /// The asset at path (a Resources path, with or without the file's extension), counted as used
    /// by owner. Null when there is no such asset.
    /// </summary>
    public static Object Load(string path, object owner, ObjectState.State state = ObjectState.State.Normal)
    {
        Entry entry;
        if (!loaded.TryGetValue(path, out entry))
        {
            Object asset = Load2(path);
            if (asset == null)
                return null;
            entry = new Entry();
            entry.asset = asset;
            loaded[path] = entry;
        }
        if (state == ObjectState.State.DontDestroyOnload)
            entry.state = state;
        if (owner != null)
            entry.users.Add(owner);
        return entry.asset;
    }

    /// <summary>
    /// The asset at path, not counted against any user (tables, Lua files, AI data).
    /// </summary>
    public static Object Load2(string path)
    {
        if (Path.HasExtension(path))
            path = path.Substring(0, path.Length - Path.GetExtension(path).Length);
        return Resources.Load(path);
    }

    /// <summary>
    /// owner no longer uses what it loaded; assets left with no user are let go, unless they were
    /// loaded to be kept.
    /// </summary>
    public static void RemoveUser(object owner)
    {
        List<string> unused = new List<string>();
        foreach (KeyValuePair<string, Entry> pair in loaded)
        {
            if (pair.Value.users.Remove(owner) && pair.Value.users.Count == 0 && pair.Value.state == ObjectState.State.Normal)
                unused.Add(pair.Key);
        }
        foreach (string path in unused)
        {
            Object asset = loaded[path].asset;
            loaded.Remove(path);
            if (!(asset is GameObject))
                Resources.UnloadAsset(asset);
        }
    }

    /// <summary>
    /// Called once when the next scene that LoadLevel starts has loaded.
    /// </summary>
    public static void SetLoadSceneCallback(loadFinishCallback callback)
    {
        loadSceneCallback = callback;
    }

    public static void LoadLevel(string sceneName)
    {
        Instance.StartCoroutine(Instance.LoadLevelAsync(sceneName));
    }

    IEnumerator LoadLevelAsync(string sceneName)
    {
        yield return LoadLevelAssetBundleAsync(sceneName);
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        while (!op.isDone)
            yield return null;
        loadFinishCallback callback = loadSceneCallback;
        loadSceneCallback = null;
        if (callback != null)
            callback();
    }

    /// <summary>
    /// Fetches what a scene needs before it loads. Scenes here are registered by the host rather
    /// than packed in bundles, so there is nothing to fetch and the wait ends at once.
    /// </summary>
    public static IEnumerator LoadLevelAssetBundleAsync(string sceneName)
    {
        yield break;
    }
}
