// Stand-in for Unity's animation and particle components (engine not served here): they keep their state (clip
// playing, wrap mode, emission on/off, colours); nothing is animated, drawn or emitted.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Animation and particle components only keep their state here; unlike in Unity, no clip is
    /// sampled and no particle is emitted or drawn.
    /// </summary>
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController() { }
    }

    public class Animation : Behaviour
    {
        string m_Playing;

        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;

        public bool isPlaying { get { return m_Playing != null; } }

        public bool IsPlaying(string name) { return m_Playing == name; }

        /// <summary>
        /// This Play always returns true and leaves isPlaying unchanged, whereas Unity's
        /// Animation.Play plays the default clip.
        /// </summary>
        public bool Play() { return true; }

        public bool Play(string animation)
        {
            m_Playing = animation;
            return true;
        }

        public void CrossFade(string animation) { m_Playing = animation; }
        public void CrossFade(string animation, float fadeLength) { m_Playing = animation; }

        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        internal bool m_EmissionEnabled = true;
        bool m_Playing = true;

        // Unity's module handle: setting through it changes the particle system.
        public struct EmissionModule
        {
            internal ParticleSystem m_System;

            public bool enabled
            {
                get { return (object)m_System != null && m_System.m_EmissionEnabled; }
                set { if ((object)m_System != null) m_System.m_EmissionEnabled = value; }
            }
        }

        public EmissionModule emission
        {
            get
            {
                EmissionModule m = new EmissionModule();
                m.m_System = this;
                return m;
            }
        }

        public Color startColor { get; set; } = Color.white;

        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_Playing = true;
            if (withChildren) foreach (ParticleSystem p in Children()) p.m_Playing = true;
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            m_Playing = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.m_Playing = false;
        }

        List<ParticleSystem> Children()
        {
            List<ParticleSystem> list = new List<ParticleSystem>();
            foreach (Component c in gameObject.GetComponentsInChildren(typeof(ParticleSystem), true))
                if (!ReferenceEquals(c, this)) list.Add((ParticleSystem)c);
            return list;
        }
    }
}
