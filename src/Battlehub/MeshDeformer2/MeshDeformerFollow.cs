/*
 * Moves an object along a spline each physics step, optionally turning it to face along the spline
 * and roll by the spline's twist. Progress m_t is kept in time units from 0 to Duration and
 * divided by Duration when the spline is sampled. On a MeshDeformer, each step's advance is scaled
 * by the spline speed relative to the original mesh's bounds diagonal.
 */
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class MeshDeformerFollow : MonoBehaviour
    {
        public Battlehub.SplineEditor.SplineBase Spline;
        public float Duration = 15;
        public bool Rotation = true;
        public float Offset = 0.0f;
        public float CurveBaseLength = 1;
        
        private float m_t;
        /// <summary>
        /// Stores the parameter times Duration, and the getter returns that scaled value: with
        /// Duration 15, setting 0.2 stores 3.
        /// </summary>
        public float T
        {
            get { return m_t; }
            set { m_t = value * Duration; }
        }

        void Start()
        {
            if(Spline is MeshDeformer)
            {
                MeshDeformer deformer = (MeshDeformer)Spline;
                if(deformer.Original != null)
                {
                    Vector3 min, max;
                    MeshExtensions.GetBounds(deformer.Original, deformer.Axis, out min, out max);
                    // Uses the bounds diagonal of the undeformed mesh as the reference length for
                    // speed scaling.
                    CurveBaseLength = (min - max).magnitude;
                }

                // Offset shifts the start by Offset*Duration/250 time units: Offset 10 with
                // Duration 15 gives 0.6.
                float t = Wrap(m_t + Offset * Duration / 250);
                Move(t);
            }
        }

        private float Wrap(float t)
        {
            // Maps any value into [0, Duration), including negatives: with Duration 15, -2 gives
            // 13 and 17 gives 2.
            return (Duration + t % Duration) % Duration;
        }

        void FixedUpdate()
        {
            float t = Wrap(m_t + Offset * Duration / 250);
            // Dividing deltaTime by this factor makes progress slower where the spline is fast, so
            // speed along it stays more even.
            float curveFactor = Spline.GetVelocity(t / Duration).magnitude / CurveBaseLength;            
            // Wraps progress back by one Duration once a full pass is done, keeping the leftover.
            if (m_t >= Duration)
            {
                m_t = m_t - Duration + Time.deltaTime / curveFactor;
            }
            else
            {
                m_t += Time.deltaTime / curveFactor;
            }
            // Moves to the position computed before this step's advance.
            Move(t);
        }

        private void Move(float t)
        {
            Vector3 p = Spline.GetPoint(t / Duration);
            Vector3 n = Spline.GetDirection(t / Duration);
            float twist = Spline.GetTwist(t / Duration);

            transform.position = p;
            if (Rotation)
            {
                transform.LookAt(p + n);
                // LookAt aims along the tangent, then the object rolls around the tangent by the
                // twist in degrees.
                transform.RotateAround(p, n, twist);
            }
        }

    }
}
