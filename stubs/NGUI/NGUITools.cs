// Stand-in for NGUI's NGUITools (NGUI is not served here): helpers over the engine stand-in's object tree
// (components, activation, destroying children). Internal helpers look components up WITHOUT the engine's
// placeholder rule (GetComponent on a placeholder adds what is asked for), so NGUI never makes parts by looking.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // The T already on the object, or a new one.
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = Find<T>(go);
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        go.SetActive(state);
    }

    // Every child of 't' leaves the tree now and is destroyed: at once when 'immediate', else at the end of the
    // frame (Unity's Destroy); either way t.childCount is 0 on return.
    public static void DestroyChildren(Transform t, bool immediate)
    {
        if (t == null) return;
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            if (immediate)
            {
                Object.DestroyImmediate(child.gameObject);
            }
            else
            {
                child.parent = null;
                Object.Destroy(child.gameObject);
            }
        }
    }

    // As NGUI does in a player (not the editor): an ordinary Destroy.
    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.Destroy(obj);
    }

    // ---- Internal helpers ----

    // The first live T on the object, never adding one (placeholders included).
    internal static T Find<T>(GameObject go) where T : class
    {
        if (go == null) return null;
        T[] all = go.GetComponents<T>();
        foreach (T c in all)
        {
            Object o = c as Object;
            if (o != null) return c;
        }
        return null;
    }

    internal static T Find<T>(Component c) where T : class
    {
        return c == null ? null : Find<T>(c.gameObject);
    }

    // The first T on the object or on one of its parents, never adding one.
    internal static T FindInParents<T>(GameObject go) where T : class
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = Find<T>(t.gameObject);
            if (comp != null) return comp;
        }
        return null;
    }

    // Every T on the object and below it (inactive too when asked), never adding one.
    internal static List<T> FindAllInChildren<T>(GameObject go, bool includeInactive) where T : class
    {
        List<T> list = new List<T>();
        if (go != null) list.AddRange(go.GetComponentsInChildren<T>(includeInactive));
        return list;
    }
}
