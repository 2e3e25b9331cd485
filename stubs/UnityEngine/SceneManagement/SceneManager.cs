// Stand-in for Unity's UnityEngine.SceneManagement (engine not served here): scenes are not written; a load drops
// the roots not kept by DontDestroyOnLoad and runs what the host registered for that name (EngineHost.RegisterScene).
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Public load calls queue requests in Scenes, and ProcessLoads runs them in request order at
    /// the start of a frame. An async request waits at least three frames and until
    /// allowSceneActivation is true, and while it waits it also holds back every request behind it.
    /// Each load then clears the non-kept roots in Single mode, updates the active name and index,
    /// and runs the registered creator.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_BuildIndex;

        public string name { get { return m_Name; } }
        public int buildIndex { get { return m_BuildIndex; } }
        public bool isLoaded { get { return m_Name != null; } }
        public bool IsValid() { return m_Name != null; }

        /// <summary>
        /// This returns every root the world holds, whatever scene this value names; Unity returns
        /// only that scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return World.Roots(); }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Scenes.Request(sceneName, LoadSceneMode.Single, null); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Scenes.Request(sceneName, mode, null); }
        public static void LoadScene(int sceneBuildIndex) { Scenes.Request(Scenes.NameOf(sceneBuildIndex), LoadSceneMode.Single, null); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Scenes.Request(Scenes.NameOf(sceneBuildIndex), mode, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Scenes.Request(sceneName, mode, op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Scenes.NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(Scenes.NameOf(sceneBuildIndex), mode); }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.m_Name = Scenes.ActiveName;
            s.m_BuildIndex = Scenes.ActiveIndex;
            return s;
        }

        /// <summary>
        /// This is fixed at 1 in this stub, even after additive loads, while Unity counts each
        /// loaded scene.
        /// </summary>
        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return Scenes.Count; } }
    }
}

namespace UnityEngine
{
    using System.Collections.Generic;
    using UnityEngine.SceneManagement;

    // The host's scene table and the pending loads.
    internal static class Scenes
    {
        sealed class Pending
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation op;
            public int frames;
        }

        static readonly List<string> s_Names = new List<string>();
        static readonly Dictionary<string, Action> s_Creators = new Dictionary<string, Action>();
        static readonly List<Pending> s_Pending = new List<Pending>();

        internal static string ActiveName = "";
        internal static int ActiveIndex = -1;

        internal static int Count { get { return s_Names.Count; } }

        internal static void Register(string name, Action createRoots)
        {
            if (!s_Names.Contains(name)) s_Names.Add(name);
            s_Creators[name] = createRoots;
        }

        internal static string NameOf(int index)
        {
            if (index >= 0 && index < s_Names.Count) return s_Names[index];
            Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered.");
            return null;
        }

        internal static int IndexOf(string name) { return name == null ? -1 : s_Names.IndexOf(name); }

        internal static void Request(string name, LoadSceneMode mode, AsyncOperation op)
        {
            if (name == null)
            {
                if (op != null) op.Complete();
                return;
            }
            Pending p = new Pending();
            p.name = name;
            p.mode = mode;
            p.op = op;
            s_Pending.Add(p);
        }

        internal static void Reset()
        {
            s_Names.Clear();
            s_Creators.Clear();
            s_Pending.Clear();
            s_Loaded = false;
            ActiveName = "";
            ActiveIndex = -1;
        }

        // At the start of a frame: a plain load happens now; an async one advances and happens when allowed.
        internal static void ProcessLoads()
        {
            while (s_Pending.Count > 0)
            {
                Pending p = s_Pending[0];
                if (p.op != null)
                {
                    p.frames++;
                    if (p.frames < 3 || !p.op.allowSceneActivation)
                    {
                        p.op.SetProgress(Mathf.Min(0.9f, 0.45f * p.frames));
                        return;
                    }
                }
                s_Pending.RemoveAt(0);
                Load(p.name, p.mode);
                if (p.op != null) p.op.Complete();
            }
        }

        static bool s_Loaded;

        static void Load(string name, LoadSceneMode mode)
        {
            // The player's first scene gets no OnLevelWasLoaded, as in Unity.
            bool first = !s_Loaded;
            s_Loaded = true;
            if (mode == LoadSceneMode.Single) World.UnloadSceneRoots();
            int index = IndexOf(name);
            if (mode == LoadSceneMode.Single)
            {
                ActiveName = name;
                ActiveIndex = index;
                Time.MarkLevelLoad();
            }
            Action create;
            s_Creators.TryGetValue(name, out create);
            World.RunSceneCreation(() =>
            {
                // Unity's default new scene: a main camera with the audio listener.
                if (mode == LoadSceneMode.Single)
                {
                    GameObject cam = new GameObject("Main Camera");
                    cam.tag = "MainCamera";
                    cam.transform.position = new Vector3(0f, 1f, -10f);
                    cam.AddComponent<Camera>();
                    cam.AddComponent<AudioListener>();
                }
                if (create != null) create();
            });
            if (!first) World.SendToAll("OnLevelWasLoaded", index);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        float m_Progress;

        public AsyncOperation() { allowSceneActivation = true; }

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_Progress; } }
        /// <summary>
        /// This is stored but never read here, so it does not reorder pending loads as Unity's
        /// priority does.
        /// </summary>
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; }

        internal void SetProgress(float p) { m_Progress = p; }

        internal void Complete()
        {
            m_Progress = 1f;
            m_IsDone = true;
        }
    }
}
