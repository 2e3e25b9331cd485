/*
 * Keeps one LazyLoader and one LazyGenerator per name, each on its own GameObject created on the
 * first request for that name and returned from the static maps afterwards. Remove only drops the
 * loader's map entry; LazyLoader.OnDestroy calls it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LazyFactory
{
    static Dictionary<string, LazyLoader> lazys = new Dictionary<string,LazyLoader>();
    static Dictionary<string, LazyGenerator> lazyGens = new Dictionary<string, LazyGenerator>();

    public static LazyLoader GetLazy(string name, bool noDestroy=false)
    {
        if (lazys.ContainsKey(name))
            return lazys[name];

        GameObject go = new GameObject("lazyloader_" + name);
        // The flag only matters on creation; a later call returns the existing loader as it is.
        if (noDestroy)
            GameObject.DontDestroyOnLoad(go);
        LazyLoader lazy = go.AddComponent<LazyLoader>();
        lazys.Add(name,lazy);
        return lazy;
    }

    public static void Remove(string name)
    {
        if (lazys.ContainsKey(name))
        {
            Debug.LogWarning("remove lazy = "+name);
            lazys.Remove(name);
        }
    }

    public static LazyGenerator GetLazyGenerator(string name)
    {
        if (lazyGens.ContainsKey(name))
            return lazyGens[name];


        GameObject go = new GameObject("lazyloader_" + name);
        LazyGenerator lazy = go.AddComponent<LazyGenerator>();
        lazyGens.Add(name, lazy);
        return lazy;
    }
}
