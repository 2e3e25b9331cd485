// Stand-in for Battlehub SplineEditor's Battlehub.SplineEditor.SplineFollow: the game only sets its Speed (the
// spline it would follow is never given by the game's code), so it holds that value.
using UnityEngine;

namespace Battlehub.SplineEditor
{
    public class SplineFollow : MonoBehaviour
    {
        public float Speed = 1f;
    }
}
