// Stand-in for NGUI's UIDragScrollView (NGUI is not served here): passes the presses, drags and wheel turns its
// object gets (see UICamera.Notify) to a scroll view: the one set, else the nearest one up the tree.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    UIScrollView mScroll;

    public UIScrollView scrollView
    {
        get
        {
            if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
            return mScroll;
        }
        set { mScroll = value; }
    }

    void OnPress(bool pressed)
    {
        UIScrollView sv = scrollView;
        if (enabled && sv != null) sv.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView;
        if (enabled && sv != null) sv.Drag(delta);
    }

    void OnDragEnd()
    {
        UIScrollView sv = scrollView;
        if (enabled && sv != null) sv.DragEnd();
    }

    void OnScroll(float delta)
    {
        UIScrollView sv = scrollView;
        if (enabled && sv != null) sv.Scroll(delta);
    }
}
