// Stand-in for PigeonCoop Toolkit's PigeonCoopToolkit.Effects.Trails.TrailRenderer_Base (Better Trails; nothing
// is drawn, no trail points are laid): the emit switch.
//
// ClearSystem(emitState) drops the trail and sets emitting to emitState; OnInitStartEmit starts emitting anew.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        internal bool m_Emit = true;

        public void ClearSystem(bool emitState)
        {
            m_Emit = emitState;
        }

        public void OnInitStartEmit()
        {
            m_Emit = true;
        }
    }
}
