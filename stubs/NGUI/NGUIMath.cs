// Stand-in for NGUI's NGUIMath (NGUI is not served here): the spring interpolation the loading bars use, pivot
// offsets, and the bounds of widgets relative to a transform (scroll views and grids use them).
using System;
using UnityEngine;

public static class NGUIMath
{
    // Moves 'from' toward 'to' as a spring of the given strength would over deltaTime seconds: each millisecond
    // closes strength/1000 of the remaining distance (deltaTime is capped at one second).
    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = Mathf.Clamp01(0.001f * strength);
        float remain = (float)Math.Pow(1.0 - step, ms);
        return to + (from - to) * remain;
    }

    internal static float SpringFactor(float strength, float deltaTime)
    {
        return SpringLerp(0f, 1f, strength, deltaTime);
    }

    // The pivot as a fraction of the rectangle from its bottom-left corner: TopLeft (0,1), Center (0.5,0.5)...
    internal static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    // The box around the enabled widgets under 'content' (active ones), in the local space of 'relativeTo';
    // 'skip' (may be null) says which transforms to leave out with everything below them.
    internal static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, Predicate<Transform> skip)
    {
        bool found = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(false);
        foreach (UIWidget w in widgets)
        {
            if (!w.enabled) continue;
            if (skip != null && IsUnder(w.transform, content, skip)) continue;
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; j++)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corners[j]);
                if (!found)
                {
                    found = true;
                    min = v;
                    max = v;
                }
                else
                {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
            }
        }
        if (!found) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }

    static bool IsUnder(Transform t, Transform top, Predicate<Transform> skip)
    {
        for (; t != null && t != top; t = t.parent)
            if (skip(t)) return true;
        return false;
    }
}
