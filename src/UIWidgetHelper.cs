/*
 * Each frame, projects the widget's corners and centre to the screen through the UI camera. If the
 * widget crosses a screen edge, it is moved back so that edge lines up with the screen.
 */
using UnityEngine;

public class UIWidgetHelper : MonoBehaviour
{
    // 控制Widget不越界

    public UIWidget widget;
    UICamera uicamera;

    public UIWidgetHelper()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (widget) {
            uicamera = SystemLoader.uiCamera;
            Vector3[] corners = widget.worldCorners;
            Vector2 BL = uicamera.GetComponent<Camera>().WorldToScreenPoint(corners[0]);
            Vector2 TR = uicamera.GetComponent<Camera>().WorldToScreenPoint(corners[2]);
            Vector3 worldCenter = widget.worldCenter;
            Vector3 screenCenter = uicamera.GetComponent<Camera>().WorldToScreenPoint(worldCenter);
            // Distance from the centre to the bottom-left corner, used to place the centre that
            // far inside the edge it crossed.
            float offsetX = Mathf.Abs(screenCenter.x - BL.x);
            float offsetY = Mathf.Abs(screenCenter.y - BL.y);
            float ScreenX = 0f, ScreenY = 0f;
            // Branches are tried in order, so only one edge is corrected per frame. A widget past
            // two edges is pulled back over successive frames.
            if (BL.x < 0) {
                ScreenX = offsetX;
                ScreenY = screenCenter.y;
            } else if (BL.y < 0) {
                ScreenX = screenCenter.x;
                ScreenY = offsetY;
            } else if (TR.x > Screen.width) {
                ScreenX = Screen.width - offsetX;
                ScreenY = screenCenter.y;
            } else if (TR.y > Screen.height) {
                ScreenX = screenCenter.x;
                ScreenY = Screen.height - offsetY;
            } else if (BL.x <= 0 && BL.y <= 0) {
                ScreenX = offsetX;
                ScreenY = offsetY;
            } else if (TR.x >= Screen.width && TR.y >= Screen.height) {
                ScreenX = Screen.width - offsetX;
                ScreenY = Screen.height - offsetY;
            }
            // Both coordinates still being zero means no edge was crossed.
            if (ScreenX != 0f || ScreenY != 0) {
                Vector2 newPos = new Vector2(ScreenX, ScreenY);
                Debug.Log(newPos);
                widget.transform.position = uicamera.GetComponent<Camera>().ScreenToWorldPoint(newPos);
            }
        }
    }
}
