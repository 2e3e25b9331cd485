// Stand-in for NGUI's UICenterOnChild (NGUI is not served here): when it starts (or is enabled again) it picks the
// child of its object nearest to the centre of the scroll view above it and springs the scroll view so that child
// sits in the middle of the view (allowed axes only), over the following frames.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    const float SpringStrength = 8f;

    UIScrollView mScrollView;
    bool mStarted;
    bool mMoving;
    Vector3 mTarget;

    void Start()
    {
        mStarted = true;
        Recenter();
    }

    void OnEnable()
    {
        if (mStarted) Recenter();
    }

    void OnDisable() { mMoving = false; }

    void Recenter()
    {
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView == null) return;
        UIPanel p = mScrollView.panel;
        if (p == null) return;
        Vector4 cr = p.finalClipRegion;
        Transform pt = p.transform;
        Vector3 center = pt.TransformPoint(new Vector3(cr.x, cr.y, 0f));
        Transform closest = null;
        float best = float.MaxValue;
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            float d = Vector3.SqrMagnitude(child.position - center);
            if (d < best)
            {
                best = d;
                closest = child;
            }
        }
        if (closest == null) return;
        Vector3 offset = pt.InverseTransformPoint(closest.position) - new Vector3(cr.x, cr.y, 0f);
        if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        offset.z = 0f;
        mTarget = mScrollView.transform.localPosition - offset;
        mMoving = true;
    }

    void Update()
    {
        if (!mMoving) return;
        if (mScrollView == null)
        {
            mMoving = false;
            return;
        }
        Vector3 now = mScrollView.transform.localPosition;
        Vector3 next = Vector3.Lerp(now, mTarget, NGUIMath.SpringFactor(SpringStrength, Time.unscaledDeltaTime));
        if ((next - mTarget).sqrMagnitude < 0.0001f)
        {
            next = mTarget;
            mMoving = false;
        }
        mScrollView.MoveRelative(next - now);
    }
}
