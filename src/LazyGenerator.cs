/*
 * Queues string callbacks and runs them in the order they were added.
 */
using UnityEngine;
using System.Collections.Generic;

public class LazyGenerator : MonoBehaviour
{
    public delegate void Func(string s);

    public class Inf
    {
        public Func func;
        public string content;
        public Inf(Func f, string s)
        {
            func = f;
            content = s;
}
    }
    public List<Inf> tobeloaded = new List<Inf>();
    private static LazyDebug instance;

    public static LazyDebug GetInstance()
    {
        if (instance != null)
            return instance;

        GameObject go = new GameObject("lazyDebug");
        instance = go.AddComponent<LazyDebug>();
        return instance;
    }

    public void AddLoad(Func func, string s)
    {
        tobeloaded.Add(new Inf(func, s));
    }

    /// <summary>
    /// Runs at most one entry per frame, and an entry whose func is null is still removed. Example:
    /// three entries added at once take three frames to run.
    /// </summary>
    void Update()
    {
        if (tobeloaded.Count > 0)
        {
            if (tobeloaded[0].func != null)
                tobeloaded[0].func(tobeloaded[0].content);
            tobeloaded.RemoveAt(0);
        }

    }
}
