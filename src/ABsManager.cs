using System.Collections;
using UnityEngine;

/// <summary>
/// The asset side of ResManager's AssetBundle pattern. m_AssetBundleManifest is the list of the
/// resource files in use (set by Initialize, replaced by the updater after a download). Assets are
/// served by the engine's Resources, as Common.GenerateResource loads them; a loader takes them over
/// frames, as a bundle read does.
/// </summary>
public class ABsManager
{
    public static AssetManifest m_AssetBundleManifest;

    /// <summary>
    /// Loads the prefab at path over the next frame; Done says when, Generate makes a copy.
    /// </summary>
    public class AsyncABLoader
    {
        private readonly string path;
        private Object asset;
        private bool done;

        public AsyncABLoader(string path)
        {
            this.path = path;
            ResManager.Instance.StartCoroutine(Load());
        }

        IEnumerator Load()
        {
            yield return null;
            asset = ResManager.Load(path, null);
            done = true;
        }

        public bool Done()
        {
            return done;
        }

        /// <summary>
        /// A live copy of the loaded prefab, named as it; null before Done or when path holds no
        /// prefab.
        /// </summary>
        public GameObject Generate()
        {
            GameObject prefab = asset as GameObject;
            if (prefab == null)
            {
                Debug.LogError(path + (done ? " is not a prefab" : " is not loaded yet"));
                return null;
            }
            return Common.Instantiate(prefab);
        }
    }
}
