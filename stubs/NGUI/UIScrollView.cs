// Stand-in for NGUI's UIScrollView (NGUI is not served here): moves the content of its clipping panel. Scrolling
// moves the panel's transform one way and its clip offset the other by the same amount, so the clipped area stays
// put on screen while the content slides through it. The content's extent is the box around the widgets below the
// scroll view (its scroll bars left out). Drags come from UIDragScrollView (events; nothing moves without them),
// Scroll(delta) is the mouse wheel, ResetPosition puts the content's contentPivot corner at the view's.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();

    // One wheel step moves this fraction of the view.
    const float ScrollWheelFactor = 0.25f;

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    // Called when a drag of the content starts.
    [NonSerialized] public OnDragNotification onDragStarted;

    bool mIgnoreCallbacks;
    bool mDragStarted;

    public UIPanel panel { get { return NGUITools.Find<UIPanel>(gameObject); } }

    bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

    bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    void Start()
    {
        // Moving a scroll bar scrolls the content.
        if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
        UpdateScrollbars();
    }

    void OnScrollBar()
    {
        if (mIgnoreCallbacks) return;
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    // The content's box in the scroll view's space.
    internal Bounds bounds
    {
        get
        {
            Transform h = horizontalScrollBar != null ? horizontalScrollBar.transform : null;
            Transform v = verticalScrollBar != null ? verticalScrollBar.transform : null;
            return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, t => t == h || t == v);
        }
    }

    // The area the content is seen through, in the scroll view's space (inside the soft edges when soft clipped).
    void GetView(out Vector2 min, out Vector2 max)
    {
        UIPanel p = panel;
        Vector4 cr = p != null ? p.finalClipRegion : new Vector4(0f, 0f, Screen.width, Screen.height);
        min = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        max = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        if (p != null && p.clipping == UIDrawCall.Clipping.SoftClip)
        {
            min += p.clipSoftness;
            max -= p.clipSoftness;
        }
    }

    // Moves the content by 'relative' (in the scroll view's parent space) and the clip the other way.
    internal void MoveRelative(Vector3 relative)
    {
        if (relative == Vector3.zero) return;
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
        UpdateScrollbars();
    }

    // The game's own addition: scrolls so that the scroll view's transform lands on 'pos'.
    public void MoveToLocalPosition(Vector3 pos) { MoveRelative(pos - transform.localPosition); }

    // x: 0 shows the content's left edge, 1 its right edge; y: 0 its top, 1 its bottom (allowed axes only).
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        if (b.size.x == 0f && b.size.y == 0f) return;
        Vector2 vmin, vmax;
        GetView(out vmin, out vmax);
        float left = Mathf.Lerp(b.min.x, b.max.x - (vmax.x - vmin.x), x);
        float top = Mathf.Lerp(b.max.y, b.min.y + (vmax.y - vmin.y), y);
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = vmin.x - left;
        if (canMoveVertically) move.y = vmax.y - top;
        MoveRelative(move);
        if (updateScrollbars) UpdateScrollbars();
    }

    public void ResetPosition()
    {
        if (!gameObject.activeInHierarchy) return;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        UpdateScrollbars();
    }

    // A mouse wheel turn: a negative delta moves on toward the end of the content (down, or right).
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy || delta == 0f) return;
        Vector2 vmin, vmax;
        GetView(out vmin, out vmax);
        Vector3 move = Vector3.zero;
        if (canMoveVertically) move.y = -delta * ScrollWheelFactor * (vmax.y - vmin.y);
        else if (canMoveHorizontally) move.x = delta * ScrollWheelFactor * (vmax.x - vmin.x);
        MoveRelative(move);
        RestrictWithinBounds();
    }

    // Keeps the content over the view: content larger than the view covers it, smaller content stays inside it.
    internal void RestrictWithinBounds()
    {
        Bounds b = bounds;
        if (b.size.x == 0f && b.size.y == 0f) return;
        Vector2 vmin, vmax;
        GetView(out vmin, out vmax);
        Vector3 off = Vector3.zero;
        if (canMoveHorizontally) off.x = Constrain(b.min.x, b.max.x, vmin.x, vmax.x);
        if (canMoveVertically) off.y = Constrain(b.min.y, b.max.y, vmin.y, vmax.y);
        MoveRelative(off);
    }

    static float Constrain(float cmin, float cmax, float vmin, float vmax)
    {
        if (cmax - cmin > vmax - vmin)
        {
            if (cmin > vmin) return vmin - cmin;
            if (cmax < vmax) return vmax - cmax;
        }
        else
        {
            if (cmin < vmin) return vmin - cmin;
            if (cmax > vmax) return vmax - cmax;
        }
        return 0f;
    }

    // Scroll bar values follow the content: 0 at the start (left, top), 1 at the end.
    void UpdateScrollbars()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        Bounds b = bounds;
        Vector2 vmin, vmax;
        GetView(out vmin, out vmax);
        mIgnoreCallbacks = true;
        try
        {
            if (horizontalScrollBar != null)
            {
                float range = b.size.x - (vmax.x - vmin.x);
                horizontalScrollBar.value = range > 0f ? Mathf.Clamp01((vmin.x - b.min.x) / range) : 0f;
            }
            if (verticalScrollBar != null)
            {
                float range = b.size.y - (vmax.y - vmin.y);
                verticalScrollBar.value = range > 0f ? Mathf.Clamp01((b.max.y - vmax.y) / range) : 0f;
            }
        }
        finally
        {
            mIgnoreCallbacks = false;
        }
    }

    // ---- Dragging (from UIDragScrollView) ----

    internal void Press(bool pressed)
    {
        if (pressed)
        {
            mDragStarted = false;
            return;
        }
        RestrictWithinBounds();
    }

    // delta in screen pixels.
    internal void Drag(Vector2 delta)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        float adjust = UIRoot.GetPixelSizeAdjustment(gameObject);
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = delta.x * adjust;
        if (canMoveVertically) move.y = delta.y * adjust;
        MoveRelative(move);
    }

    internal void DragEnd()
    {
        mDragStarted = false;
        RestrictWithinBounds();
    }
}
