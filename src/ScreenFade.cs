/*
 * Passes each rendered frame through m_Material with a full-screen blit, so the material's shader
 * produces the final image.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour
{
    public Material m_Material;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        Graphics.Blit(src, dest, m_Material);
    }
}
