// Stand-in for NGUI's UIRoot (NGUI is not served here): the top of the UI. It fits the design size
// (manualWidth x manualHeight) to the screen, keeping all of it in view, and scales itself by 2/activeHeight as
// NGUI does, so its orthographic UI camera (size 1) shows activeHeight UI units from bottom to top. The default
// design size is the game's 1920x1080 (its full-screen art is laid out for it: UILoading, UIBlurHide).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1920;
    public int manualHeight = 1080;

    // The height of the screen in UI units.
    public int activeHeight
    {
        get
        {
            int mh = Mathf.Max(2, manualHeight);
            if (manualWidth <= 0 || Screen.height <= 0) return mh;
            float screenAspect = (float)Screen.width / Screen.height;
            float designAspect = (float)manualWidth / mh;
            // A screen narrower than the design shows more height, so the whole width fits.
            if (screenAspect < designAspect) return Mathf.RoundToInt(manualWidth / screenAspect);
            return mh;
        }
    }

    // UI units per screen pixel.
    internal float pixelSizeAdjustment
    {
        get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
    }

    internal static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }

    void Awake() { UpdateScale(); }

    void Start() { UpdateScale(); }

    void Update() { UpdateScale(); }

    void UpdateScale()
    {
        float s = 2f / activeHeight;
        Transform t = transform;
        Vector3 ls = t.localScale;
        if (!(Mathf.Abs(ls.x - s) <= float.Epsilon) || !(Mathf.Abs(ls.y - s) <= float.Epsilon) || !(Mathf.Abs(ls.z - s) <= float.Epsilon))
            t.localScale = new Vector3(s, s, s);
    }
}
