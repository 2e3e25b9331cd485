/*
 * Captures a blurred snapshot of a camera's view and shows it as a UI texture, then tears it down.
 * Both Hide overloads attach a temporary BlurEffect and render the camera once into a render
 * texture 1920 wide, with its height taken from UIRoot.activeHeight, leaving the texture as a
 * frozen image. The static texture field acts as the guard: while it exists, further Hide calls do
 * nothing. UnHide destroys the objects and the texture, so a later Hide can capture again.
 */
using UnityEngine;

public class UIBlurHide
{
    public static GameObject targetUI;
    public static Camera targetCamera; 
    public static RenderTexture texture;
    public static GameObject background;
    public static GameObject uiPanel; 

    /// <summary>
    /// Hide
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="cam">Cameras.</param>
    /// <param name="noHideGo">If set to <c>true</c> no hide go.</param>
    public static void Hide(GameObject go, Camera cam,bool noHideGo = false)
    {
        targetUI = go;
        // Unity's null check is also true for a destroyed texture, so this check passes again
        // after UnHide.
        if (texture == null)
        {
            UIRoot uiRoot = SystemLoader.uiRoot;
            texture = new RenderTexture(1920, uiRoot.activeHeight, 0);
            cam.targetTexture = texture;
            BlurEffect blur = cam.gameObject.AddComponent<BlurEffect>();
            blur.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
            blur.iterations = 2;
            // The camera renders once, manually, with the blur attached; it is then set back to
            // render to the screen.
            cam.Render();
            // With noHideGo false, the default, the target UI is hidden while the snapshot stands
            // in for it.
            go.SetActive(noHideGo);
            
            background = new GameObject("bg");
            background.layer = LayerMask.NameToLayer("UI");
            UITexture uiTexture = background.AddComponent<UITexture>();
            // Depth -200 keeps the snapshot beneath the other widgets.
            uiTexture.depth = -200;
            uiTexture.mainTexture = texture;
            uiTexture.SetDimensions(1920, uiRoot.activeHeight);

            cam.targetTexture = null;
            Object.Destroy(blur);
        }
    }

    public static void Hide() {

        if (texture == null)
        {
            uiPanel = new GameObject("BlurPanel");
            uiPanel.layer = LayerMask.NameToLayer("UI");
            UIPanel newUIPanel = uiPanel.AddComponent<UIPanel>();
            // The panel at depth 500 holds the texture at depth 200, which draws the blurred
            // capture over the UI.
            newUIPanel.depth = 500;
            Common.AddToUI(uiPanel);

            Camera cam = SystemLoader.uiCamera.GetComponent<Camera>();
            UIRoot uiRoot = SystemLoader.uiRoot;
            texture = new RenderTexture(1920, uiRoot.activeHeight, 0);
            cam.targetTexture = texture;
            BlurEffect blur = cam.gameObject.AddComponent<BlurEffect>();
            blur.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
            blur.iterations = 2;
            cam.Render();
            
            background = new GameObject("bg");
            Common.AddToParent(background.transform, uiPanel.transform);
            background.layer = LayerMask.NameToLayer("UI");
            UITexture uiTexture = background.AddComponent<UITexture>();
            uiTexture.depth = 200;
            uiTexture.mainTexture = texture;
            uiTexture.SetDimensions(1920, uiRoot.activeHeight);

            cam.targetTexture = null;
            Object.Destroy(blur);
        }
    }

    public static void UnHide(GameObject go)
    {
        // This overload leaves uiPanel in place; the parameterless UnHide also removes it.
        Object.DestroyImmediate(background);
        Object.DestroyImmediate(texture);
        go.SetActive(true);
    }

    public static void UnHide() {
        if (background)
        {
            Object.DestroyImmediate(background);
        }
        if (texture)
        {
            Object.DestroyImmediate(texture);

        }

        if (uiPanel)
        {
            Object.DestroyImmediate(uiPanel);
        }


    }
}
