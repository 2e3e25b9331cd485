/*
 * On screens wider than 1.8:1, such as 2340x1080 at about 2.17, switches the panel to clipMode
 * with a 2000x1080 clip region centred at the origin.
 */
using UnityEngine;

public class UIPanelScaleFit : MonoBehaviour
{
    public UIDrawCall.Clipping clipMode = UIDrawCall.Clipping.SoftClip;

    public UIPanelScaleFit()
    {
    }

    void Awake()
    {
        float scale = ((float)Screen.width) / ((float)Screen.height);
        if (scale > 1.8f) {
            UIPanel panel = base.GetComponent<UIPanel>();
            panel.clipping = clipMode;
            panel.baseClipRegion = new Vector4(0, 0, 2000, 1080);
        }
    }
}
