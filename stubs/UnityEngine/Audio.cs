// Stand-in for Unity's audio (engine not served here): sources and clips hold their settings; no sound is played,
// though a source reports playing while its clip would still run.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        float m_PlayStart = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }

        public bool isPlaying
        {
            get
            {
                if (m_PlayStart < 0f || (object)clip == null) return false;
                return loop || Time.time - m_PlayStart < clip.length;
            }
        }

        public void Play() { m_PlayStart = Time.time; }
        /// <summary>
        /// The delay is ignored and playback counts from now; Unity delays the start by that many
        /// samples.
        /// </summary>
        public void Play(ulong delay) { m_PlayStart = Time.time; }
        public void Stop() { m_PlayStart = -1f; }
        /// <summary>
        /// Pause acts as Stop here and forgets the start; Unity keeps the play position to resume
        /// from.
        /// </summary>
        public void Pause() { m_PlayStart = -1f; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
