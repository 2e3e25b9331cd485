/*
 * Holds a list of callback-and-text pairs on a single component. GetInstance creates that
 * component on first use, on a new GameObject, and caches it in a static field; OnDestroy empties
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LazyDebug : MonoBehaviour {

    public delegate void DebugFunc(string s);

    public class DebugInf
    {
        public DebugFunc func;
        public string content;
        public DebugInf(DebugFunc f , string s )
        {
            func = f;
            content = s;
        }
    }

    public List<DebugInf> tobeloaded = new List<DebugInf>();

    private static LazyDebug instance;

    public static LazyDebug GetInstance()
    {
        if (instance != null)
            return instance;

        GameObject go = new GameObject("lazyDebug");
        instance = go.AddComponent<LazyDebug>();
        
        return instance;
    }
	
    void OnDestroy()
    {
        tobeloaded.Clear();
    }

    public void AddLoad(DebugFunc func , string s)
    {
    }
}
