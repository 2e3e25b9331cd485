// Stand-in for Battlehub SplineEditor's Battlehub.SplineEditor.SplineControlPoint: the object of one spline point;
// moving it moves the point (synced on Update; see SplineBase).
using UnityEngine;

namespace Battlehub.SplineEditor
{
    public class SplineControlPoint : MonoBehaviour
    {
        internal SplineBase m_Spline;
        internal int m_Index;

        void Update()
        {
            if (m_Spline == null) return;
            m_Spline.ControlPointMoved(m_Index, transform.localPosition);
        }
    }
}
