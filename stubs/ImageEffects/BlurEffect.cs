// Stand-in for Unity's legacy Standard Assets image effect BlurEffect (global namespace; no image is processed): a
// camera component holding its blur shader and iteration count.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
    public Shader blurShader;
    public int iterations;
}
