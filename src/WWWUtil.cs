/*
 * Fetches URLs with Unity's WWW, either asynchronously through a coroutine on a lazily created
 * singleton component that hands each response to a callback, or synchronously from the streaming
 * assets folder; m_wwwCount tracks asynchronous requests still in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WWWUtil : MonoBehaviour
{
    static WWWUtil m_instance;
    /// <summary>
    /// Rises when a request starts and falls once it completes.
    /// </summary>
    public int m_wwwCount = 0;

    public static WWWUtil Instance
    {
        get
        {
            if (m_instance == null)
            {
                var obj = new GameObject("WWW");
                m_instance = obj.AddComponent<WWWUtil>();
            }

            return m_instance;
        }
    }

    public static void LoadFinish(string url, WWW www)
    {
    }

    public delegate void FuncLoad(string url, WWW www);

    IEnumerator LoadWWW(string url, FuncLoad callback)
    {
        Util.Log("url: " + url);
        var www = new WWW(url);
        m_wwwCount++;

        yield return www;

        m_wwwCount--;

        if (callback != null)
        {
            // The callback runs before Dispose, so it must read the response during this call.
            callback(url, www);
        }

        www.Dispose();
    }

    public static void LoadFromWWW(string url, FuncLoad callback)
    {
        // Running the coroutine on the singleton lets callers start loads without their own
        // MonoBehaviour.
        Instance.StartCoroutine(Instance.LoadWWW(url, callback));
    }

    public static string LoadFromStreaming(string fileName)
    {
        string url = FileUtils.StreamingUrl() + "/" + fileName;
        var www = new WWW(url);
        while (!www.isDone) ;

        // Text is read before Dispose releases the request.
        string text = www.text;
        www.Dispose();

        return text;
    }
}
