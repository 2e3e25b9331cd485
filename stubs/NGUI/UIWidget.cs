// Stand-in for NGUI's UIWidget (NGUI is not served here): a rectangle of the UI with colour, alpha, size, depth and
// pivot. Nothing is drawn; the geometry is real (pivot, size and transform give its corners), so scroll bounds,
// grids and raycasts can use it.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public delegate void OnDimensionsChanged();

    // Called when the widget's width or height changes.
    [NonSerialized] public OnDimensionsChanged onChange;

    // Called by NGUI when the widget's draw call renders; nothing renders here, so it is only kept.
    [NonSerialized] public UIDrawCall.OnRenderCallback onRender;

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;
    protected Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }

    public int width
    {
        get { return mWidth; }
        set { SetDimensions(value, mHeight); }
    }

    public int height
    {
        get { return mHeight; }
        set { SetDimensions(mWidth, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    // Changing the pivot keeps the widget where it is on screen: the transform moves to the new pivot point.
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            Vector3 before = worldCorners[0];
            mPivot = value;
            Vector3 after = worldCorners[0];
            Transform t = transform;
            t.position = t.position + (before - after);
        }
    }

    // The part of the widget that is drawn, as fractions (x0, y0, x1, y1) of its rectangle.
    public Vector4 drawRegion
    {
        get { return mDrawRegion; }
        set
        {
            mDrawRegion = new Vector4(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y), Mathf.Clamp01(value.z), Mathf.Clamp01(value.w));
        }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // Puts the widget on whole pixels: its local position is rounded; its size is already whole. The picture's own
    // size is not known here (atlases hold no art), so a sprite keeps its size.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }

    public void SetDimensions(int w, int h)
    {
        w = Mathf.Max(w, 0);
        h = Mathf.Max(h, 0);
        if (mWidth == w && mHeight == h) return;
        mWidth = w;
        mHeight = h;
        if (onChange != null) onChange();
    }

    // Bottom-left, top-left, top-right, bottom-right, in the widget's own space.
    internal Vector3[] localCorners
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(mPivot);
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    // The same corners in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            Transform t = transform;
            for (int i = 0; i < 4; i++) c[i] = t.TransformPoint(c[i]);
            return c;
        }
    }

    public Vector3 worldCenter
    {
        get
        {
            Vector3[] c = localCorners;
            return transform.TransformPoint((c[0] + c[2]) * 0.5f);
        }
    }

    // The panel that holds the widget (the nearest UIPanel up the tree).
    internal UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

    // Which widget is on top when two overlap: panel depth first, then widget depth.
    internal int raycastDepth
    {
        get
        {
            UIPanel p = panel;
            return (p != null ? p.depth * 1000 : 0) + mDepth;
        }
    }
}
