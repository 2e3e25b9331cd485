// Stand-in for NGUI's UIPanel (NGUI is not served here): the container that groups widgets, with its alpha, depth
// and clipping. The clip region is real (base region moved by the clip offset, which scroll views shift), so
// scroll views and raycasts can use it; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    float mAlpha = 1f;
    int mDepth = 0;
    UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    Vector2 mClipOffset = Vector2.zero;
    Vector2 mClipSoftness = new Vector2(4f, 4f);

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    // Centre (x, y) and size (z, w) of the clipped area, in the panel's space, before the clip offset.
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    internal bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }

    internal bool clipsOrConstrains { get { return mClipping != UIDrawCall.Clipping.None; } }

    // The visible size: the clip region's, or the screen's in UI units without clipping.
    public Vector2 GetViewSize()
    {
        if (clipsOrConstrains) return new Vector2(mClipRange.z, mClipRange.w);
        float adjust = UIRoot.GetPixelSizeAdjustment(gameObject);
        return new Vector2(Screen.width * adjust, Screen.height * adjust);
    }

    public float width { get { return GetViewSize().x; } }

    public float height { get { return GetViewSize().y; } }

    // The area seen now, in the panel's space: centre (x, y) and size (z, w).
    internal Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            if (clipsOrConstrains) return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
            return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
        }
    }

    // Whether a world point falls inside the clipped area (always true without clipping).
    internal bool IsVisible(Vector3 worldPos)
    {
        if (!hasClipping) return true;
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Vector4 cr = finalClipRegion;
        return Mathf.Abs(p.x - cr.x) <= cr.z * 0.5f && Mathf.Abs(p.y - cr.y) <= cr.w * 0.5f;
    }
}
