// Stand-in for Unity Standard Assets' UnityStandardAssets.ImageEffects.BloomOptimized (no image is processed): a
// camera component holding its bloom threshold.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : MonoBehaviour
    {
        public float threshold;
    }
}
