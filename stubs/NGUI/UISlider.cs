// Stand-in for NGUI's UISlider (NGUI is not served here): a progress bar the player can move; its value and onChange
// are the bar's. A press or a drag on it sets the value from where the touch is along its foreground widget.
using UnityEngine;

public class UISlider : UIProgressBar
{
    void OnPress(bool pressed)
    {
        if (pressed) Follow();
    }

    void OnDrag(Vector2 delta) { Follow(); }

    void Follow()
    {
        UICamera.MouseOrTouch touch = UICamera.currentTouch;
        Camera cam = UICamera.currentCamera;
        if (touch == null || cam == null || foregroundWidget == null) return;
        Vector3[] corners = foregroundWidget.worldCorners;
        float left = cam.WorldToScreenPoint(corners[0]).x;
        float right = cam.WorldToScreenPoint(corners[2]).x;
        if (right > left) value = (touch.pos.x - left) / (right - left);
    }
}
