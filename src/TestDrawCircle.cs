/*
 * Animates a shader-drawn ring on a UITexture and can also paint a ring into a Texture2D on the
 * CPU. Start gives the texture its own material copy and registers UpdateMaterial as the render
 * callback. On each render, that callback eases the radius toward a new random value and sets
 * thickness, dropoff and color from the inspector fields.
 */
using UnityEngine;

public class TestDrawCircle : MonoBehaviour
{

    public UITexture uiTexture;

    public Color col = Color.red;
    public float width;
    public float dropOff;

    private float currentRadius;

    private static Color alpha0 = new Color(0, 0, 0, 0);
    // Use this for initialization
    void Start()
    {
        Material newMat = Material.Instantiate(uiTexture.material);
        uiTexture.onRender = new UIDrawCall.OnRenderCallback(UpdateMaterial);
        uiTexture.material = newMat;
    }

    private void UpdateMaterial(Material mat)
    {
        // The easing factor is Time.deltaTime × 6, which is 0.1 at 60 fps, toward a target redrawn
        // from 0.1–0.5 each call, so the radius keeps wavering.
        currentRadius = Mathf.Lerp(currentRadius, Random.Range(0.1f, 0.5f), Time.deltaTime * 6);
        mat.SetFloat("_Radius", currentRadius);
        mat.SetFloat("_Thickness", width);
        mat.SetFloat("_Dropoff", dropOff);
        mat.SetColor("_Color", col);
    }

    /// <summary>
    /// Clears the texture to transparent, fills a disk of radius outR with col, then clears a disk
    /// of radius innerR. The center is width/2 on both axes, so the texture must be square, and
    /// outR must be less than half the width to stay inside the pixel array.
    /// </summary>
    public void Circle(Texture2D tex, int outR, int innerR, Color col)
    {
        Color32[] t = tex.GetPixels32();

        for (int i = 0; i < t.Length; i++)
        {
            t[i] = alpha0;
        }

        for (int i = 0; i <= outR; i++)
        {
            // Half-height of column i; with outR 5 and i 3 it is ceil(√16) = 4. Each cell is
            // written in all four mirrored quadrants.
            int outRy = (int)Mathf.Ceil(Mathf.Sqrt(outR * outR - i * i));

            for (int j = 0; j <= outRy; j++)
            {
                int centerX = tex.width / 2;
                int posX = centerX + i;
                int negX = centerX - i;
                int posY = centerX + j;
                int negY = centerX - j;

                t[posY * tex.width + posX] = col;
                t[posY * tex.width + negX] = col;
                t[negY * tex.width + posX] = col;
                t[negY * tex.width + negX] = col;
            }
        }

        // col is a struct parameter, so setting its alpha to 0 leaves the caller's color
        // unchanged; this pass leaves a ring of width outR − innerR.
        col.a = 0;
        for (int i = 0; i <= innerR; i++)
        {
            int innerRy = (int)Mathf.Ceil(Mathf.Sqrt(innerR * innerR - i * i));

            for (int j = 0; j <= innerRy; j++)
            {
                int centerX = tex.width / 2;
                int posX = centerX + i;
                int negX = centerX - i;
                int posY = centerX + j;
                int negY = centerX - j;

                t[posY * tex.width + posX] = col;
                t[posY * tex.width + negX] = col;
                t[negY * tex.width + posX] = col;
                t[negY * tex.width + negX] = col;
            }
        }

        // Apply uploads the written pixels to the GPU.
        tex.SetPixels32(t);
        tex.Apply();
    }
}
