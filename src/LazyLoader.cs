/*
 * Queues parameterless callbacks and runs them from Update one at a time, either one per frame or
 * spaced gap seconds apart. OnDestroy empties the queue and removes this loader's LazyFactory
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LazyLoader : MonoBehaviour {

    private static LazyLoader instance;


    protected int startFrame;

    public bool isEmpty()
    {
        return tobeloaded == null || tobeloaded.Count == 0;
    }

    public delegate void LoadFunc();

    public List<LoadFunc> tobeloaded = new List<LoadFunc>();


    public static LazyLoader GetInstance()
    {
        if (instance != null)
            return instance;

        GameObject go = new GameObject("lazyloader");
        instance = go.AddComponent<LazyLoader>();
        return instance;
    }

    void Aweake()
    {
        startFrame = Time.frameCount + 2;
    }

    private float gap;
    private float nextTime = 0;
    /// <summary>
    /// gap applies to the whole queue, so the latest AddLoad sets the spacing for entries added
    /// earlier too.
    /// </summary>
    public void AddLoad(LoadFunc func, float time=0)
    {
        tobeloaded.Add(func);
        gap = time;
    }

    void OnDestroy()
    {
        tobeloaded.Clear();
        StopAllCoroutines();
        // LazyFactory names the object "lazyloader_" + its key, so the key is what follows the
        // first underscore.
        if (!string.IsNullOrEmpty(name))
            LazyFactory.Remove(name.Substring(name.IndexOf('_') + 1));

        instance = null;
    }

    void Update()
    {
        if (tobeloaded.Count > 0 && Time.frameCount>startFrame)
        {
			if (gap == 0)
			{
				if (tobeloaded[0] != null)
					tobeloaded[0]();
				tobeloaded.RemoveAt(0);
			}
			else {
				// A nextTime of 0 means no timer has started, so the first entry waits a full gap.
				// Example: with gap 0.5 first seen at Time.time 10, one entry runs after 10.5 and
				// the next after about 11.
				if (nextTime == 0)
					nextTime = Time.time + gap;
				
				if (Time.time > nextTime)
				{
					if (tobeloaded[0] != null)
						tobeloaded[0]();
					tobeloaded.RemoveAt(0);
					nextTime = Time.time + gap;
				}
			}
        }
    }
}
