/*
 * Loads a scene by name through a temporary loader object that survives scene changes.
 * CreateInstance stores the name and the preload flag in static fields, shows the loading UI and
 * creates the object, whose Start runs LoadScene. LoadScene waits for the scene's asset bundle,
 * switches scenes, optionally preloads UI, runs and clears the one-shot callback, then unloads
 * unused assets and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SyncSceLoader : MonoBehaviour
{
    public delegate void OnLoaded();

    public static string sceName;
    public static OnLoaded onLoadedCallback = null;


    void Start()
    {
        StartCoroutine(LoadScene());
    }

    static bool preload = true;
    public static void CreateInstance(string s, bool b = true)
    {
        preload = b;

        UILoading.Instance.StartLoading(1, null, false);
        sceName = s;
        // 独立的sceneLoader对象，避免由于UI等销毁导致用不了coroutine
        GameObject go = new GameObject("sceLoader");
        go.AddComponent<SyncSceLoader>();
        GameObject.DontDestroyOnLoad(go);
    }

    IEnumerator LoadScene()
    {
        yield return null;

        SystemLoader.HidePreLoad();

        yield return ResManager.LoadLevelAssetBundleAsync(sceName);
        SceneManager.LoadScene(sceName);
        if(preload)
        {
            SystemLoader.PreLoadUI();
            SystemLoader.UICamUseSolid(false);
        }

        if (onLoadedCallback != null)
            onLoadedCallback();
        // Cleared after use, so a callback runs for one load only.
        onLoadedCallback = null;
        
        SDKManager.UpdateInfo();

        yield return null;
        Resources.UnloadUnusedAssets();
        yield return null;
        GameObject.Destroy(this.gameObject);
    }
}
