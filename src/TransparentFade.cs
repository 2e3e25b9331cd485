/*
 * Fades a renderer in from fully transparent to opaque. It switches the material to a legacy
 * transparent shader and raises alpha in fixed 0.02 s steps. With ExecuteInEditMode, ticking view
 * in the inspector starts a fade of dura seconds.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class TransparentFade : MonoBehaviour
{
    public float dura = 0f;
    public bool view = false;

    Renderer render;

    void Awake()
    {
        render = GetComponent<Renderer>();
    }

    public void Begin(float t)
    {
        dura = t;
        render.material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        Color color = render.material.color;
        color.a = 0;
        render.material.color = color;
        StartCoroutine(Transparent());
    }

    void Update()
    {
        if (view)
        {
            Begin(dura);
            view = false;
        }
    }

    IEnumerator Transparent()
    {
        // With dura 1 there are 50 steps of 1/50 alpha each, while dura under 0.02 gives no steps
        // and leaves the object invisible. Writes go to sharedMaterial, which after Begin's
        // material access is this renderer's own copy.
        int n = (int)(dura / 0.02f);
        for (int i = 0; i < n; ++i)
        {
            yield return new WaitForSeconds(0.02f);
            Color color = render.sharedMaterial.color;
            color.a += (1f / n);
            render.sharedMaterial.color = color;
        }
        // Setting view makes the next Update call Begin again, which restarts the fade from zero.
        view = true;
    }
}
