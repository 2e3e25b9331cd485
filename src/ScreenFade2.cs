/*
 * Fades the screen toward fadeColor by drawing a tinted full-screen quad after the camera renders,
 * with alpha rising from 0 to 1 over fadeTime seconds. Enable starts the fade. The quad is drawn
 * only while isFading is set, so it stops appearing once the fade ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenFade2 : MonoBehaviour
{

    [SerializeField]
    private Material m_Material;

    public float fadeTime = 3f;
    public Color fadeColor = new Color(0.01f, 0.01f, 0.01f, 0f);

    private Material fadeMaterial = null;
    private bool isFading = false;
    private YieldInstruction fadeInstruction = new WaitForEndOfFrame();

    private void Awake()
    {
        // The fade draws with its own material built from this shader, and OnDestroy destroys it.
        fadeMaterial = new Material(Shader.Find("Unlit/OVRScreenFade2"));
        fadeMaterial.color = fadeColor;
    }

    public void Enable()
    {
        // A call during a running fade is ignored, so fades never overlap.
        if (!isFading)
        {
            StartCoroutine(FadeIn());
        }
    }

    private void OnDestroy()
    {
        if (fadeMaterial != null)
            Destroy(fadeMaterial);
    }

    private IEnumerator FadeIn()
    {
        float elapsedTime = 0.0f;
        fadeMaterial.color = fadeColor;
        Color color = fadeColor;
        isFading = true;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;
            // Alpha is elapsed time over fadeTime, clamped to 0..1; with fadeTime 3, 1.5 s in
            // gives 0.5.
            color.a = Mathf.Clamp01(elapsedTime / fadeTime);
            fadeMaterial.color = color;
        }
        isFading = false;
    }

    private void OnPostRender()
    {
        if (isFading)
        {
            fadeMaterial.SetPass(0);
            GL.PushMatrix();
            // LoadOrtho maps the screen to 0..1, so the quad from (0,0) to (1,1) covers all of it.
            GL.LoadOrtho();
            GL.Color(fadeMaterial.color);
            GL.Begin(GL.QUADS);
            GL.Vertex3(0f, 0f, -12f);
            GL.Vertex3(0f, 1f, -12f);
            GL.Vertex3(1f, 1f, -12f);
            GL.Vertex3(1f, 0f, -12f);
            GL.End();
            GL.PopMatrix();
        }

    }

}
