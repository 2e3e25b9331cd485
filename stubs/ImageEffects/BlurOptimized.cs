// Stand-in for Unity Standard Assets' UnityStandardAssets.ImageEffects.BlurOptimized (no image is processed): a
// camera component the game switches on and off (its enabled state is all it uses).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
