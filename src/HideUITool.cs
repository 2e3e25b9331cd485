using UnityEngine;

/// <summary>
/// Toggles NGUI camera rendering when one finger is held still longer than time seconds.
/// </summary>
public class HideUITool : MonoBehaviour {

    public float time = 2f;
    public bool hide;

    float startTime;
    float endTime;
    bool held;

    int orginMask;

    void Start()
    {
        // Restoring uses only the UI layer, not the camera's mask from before hiding.
        orginMask = 1 << LayerMask.NameToLayer("UI");

    }
    void Update()
    {
        
        if (Input.touchCount ==1)
        {
             // deltaTime is the time since the touch last changed, so it stays above time while
             // held; held makes hide flip only once per hold.
             bool over = Input.GetTouch(0).deltaTime>time;
             if( over && !held)
            {
                hide = !hide;
                if (UICamera.currentCamera != null)
                {
                    if (!hide)
                        UICamera.currentCamera.cullingMask =orginMask;
                    else
                         UICamera.currentCamera.cullingMask = 0;
                }
            }
            held = over;
        }
    }
}
