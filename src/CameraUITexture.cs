using UnityEngine;

/// <summary>
/// Renders mCamera into a screen-sized render texture and shows it on this object's UITexture.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class CameraUITexture : MonoBehaviour
{
    public Camera mCamera;

    UITexture texture;

    RenderTexture rtex;

    public Color BackColor = new Color(0, 0, 0, 0);

    void Start()
    {
        texture = GetComponent<UITexture>();

        if (mCamera == null)
        {
            // Without a camera no texture is made; SetCamera can supply one later.
            return;
        }
        mCamera.clearFlags = CameraClearFlags.Color;
        mCamera.backgroundColor = BackColor;

        if (rtex != null) Destroy(rtex);
        rtex = new RenderTexture(Screen.width, Screen.height, 24);
        mCamera.targetTexture = rtex;
        texture.mainTexture = rtex;
    }

    public void SetCamera(Camera camera) {
        mCamera = camera;
        // Each call creates a new render texture and destroys the previous one; the last one
        // is destroyed in OnDestroy.
        Start();
    }

    void OnDestroy()
    {
        Destroy(rtex);
    }
}
