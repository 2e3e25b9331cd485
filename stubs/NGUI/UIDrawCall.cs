// Stand-in for NGUI's UIDrawCall (NGUI is not served here): only its clipping modes and the render callback type;
// nothing is drawn.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None = 0,
        TextureMask = 1,
        SoftClip = 3,
        ConstrainButDontClip = 4,
    }

    public delegate void OnRenderCallback(Material mat);
}
