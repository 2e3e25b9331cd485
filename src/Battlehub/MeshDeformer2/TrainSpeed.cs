/*
 * Pushes one Speed value to every SplineFollow under this object and to an optional camera
 * follower. Update applies it again only when Speed differs from the last value pushed.
 */
using Battlehub.SplineEditor;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class TrainSpeed : MonoBehaviour
    {
        private float m_prevSpeed;
        private SplineFollow[] m_follow;
        
        public float Speed = 1;
        public SplineFollow Cam;

        void Start()
        {
            // Followers are collected once, so children added later never get speed updates.
            m_follow = GetComponentsInChildren<SplineFollow>();
            SetSpeed();
        }

        void Update()
        {
            if (m_prevSpeed != Speed)
            {
                SetSpeed();
            }
        }

        private void SetSpeed()
        {
            for (int i = 0; i < m_follow.Length; ++i)
            {
                m_follow[i].Speed = Speed;
            }

            if (Cam != null)
            {
                Cam.Speed = Speed;
            }

            // Records the pushed value so Update can spot the next change.
            m_prevSpeed = Speed;
        }
    }
}
