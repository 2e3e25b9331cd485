// Stand-in for ClockStone Audio Toolkit's AudioObject (no sound is made): one playing (or scheduled) audio item on
// its own GameObject, with its audio ID, volume, pitch, fades and the toolkit's two sources (primary/secondary).
//
// State is kept, not sound: an object plays from its start time until Stop or until a fade-out ends. Clip lengths
// are not known here (the toolkit's clips live in its AudioController prefab, which is not served), so a clip never
// ends by itself. Play with a delay and PlayAfter make a scheduled object: it is not playing until its start comes
// (PlayAfter: when the object it follows has stopped, plus the given delta). A stopped object leaves the playing
// list and its GameObject is destroyed, so references to it compare equal to null afterwards, as the callers expect.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
    // One of the object's two sources.
    class Channel
    {
        internal string audioID;
        internal float volume = 1f;
        internal bool playing;
        internal float startTime;
        internal float endTime = -1f;   // when it last stopped playing
        internal float fadeFrom = 1f, fadeTo = 1f, fadeStart, fadeDuration;
        internal bool stopWhenFaded;

        internal float FadeFactor(float now)
        {
            if (fadeDuration <= 0f) return fadeTo;
            return Mathf.Lerp(fadeFrom, fadeTo, (now - fadeStart) / fadeDuration);
        }

        internal void SetFade(float from, float to, float duration, float now, bool stop)
        {
            fadeFrom = from;
            fadeTo = to;
            fadeStart = now;
            fadeDuration = duration > 0f ? duration : 0f;
            stopWhenFaded = stop;
        }
    }

    Channel m_Primary = new Channel();
    Channel m_Secondary = new Channel();
    float m_Pitch = 1f;
    bool m_Stopped;
    float m_StopTime = -1f;

    // Scheduled start: at a time, or after another object stops.
    bool m_Scheduled;
    float m_ScheduledTime;
    AudioObject m_After;
    float m_AfterDelta;

    public string audioID
    {
        get { Refresh(); return m_Primary.audioID; }
    }

    public float volume
    {
        get { return m_Primary.volume; }
        set { m_Primary.volume = value; }
    }

    public float pitch
    {
        get { return m_Pitch; }
        set { m_Pitch = value; }
    }

    public bool IsPlaying()
    {
        Refresh();
        return m_Primary.playing;
    }

    public void Stop()
    {
        StopNow(Time.time);
    }

    public void FadeIn(float fadeInTime)
    {
        Refresh(false);
        m_Primary.SetFade(0f, 1f, fadeInTime, Time.time, false);
    }

    // The primary source fades to silence and then stops; the object stops when neither source plays any more.
    public void FadeOut(float fadeOutTime)
    {
        Refresh(false);
        if (!m_Primary.playing) return;
        m_Primary.SetFade(m_Primary.FadeFactor(Time.time), 0f, fadeOutTime, Time.time, true);
    }

    public void SwitchAudioSources()
    {
        Refresh(false);
        Channel c = m_Primary;
        m_Primary = m_Secondary;
        m_Secondary = c;
    }

    // Starts audioID at once on the primary source (whatever played there before is replaced).
    public void PlayNow(string audioID)
    {
        Refresh(false);
        if (m_Stopped) return;
        m_Scheduled = false;
        m_After = null;
        StartChannel(m_Primary, audioID, Time.time);
    }

    // ---- used by AudioController ----

    internal void Begin(string id, float vol, float delay)
    {
        m_Primary.audioID = id;
        m_Primary.volume = vol;
        if (delay > 0f)
        {
            m_Scheduled = true;
            m_ScheduledTime = Time.time + delay;
        }
        else
        {
            StartChannel(m_Primary, id, Time.time);
        }
    }

    internal void BeginAfter(string id, float vol, AudioObject after, float delta)
    {
        m_Primary.audioID = id;
        m_Primary.volume = vol;
        m_Scheduled = true;
        m_After = after;
        m_AfterDelta = delta;
        Refresh(false);
    }

    internal bool Stopped { get { Refresh(); return m_Stopped; } }

    // Time at which the object stopped (Time.time), -1 while it has not.
    internal float StopTime { get { Refresh(); return m_StopTime; } }

    // ---- state over time ----

    static void StartChannel(Channel c, string id, float at)
    {
        c.audioID = id;
        c.playing = true;
        c.startTime = at;
        c.endTime = -1f;
        c.SetFade(1f, 1f, 0f, at, false);
    }

    void StopNow(float at)
    {
        if (m_Stopped) return;
        m_Stopped = true;
        m_StopTime = at;
        m_Scheduled = false;
        m_After = null;
        m_Primary.playing = false;
        m_Secondary.playing = false;
        AudioController.Unregister(this);
        if (this != null) Destroy(gameObject);
    }

    void Refresh() { Refresh(true); }

    // Brings the state up to Time.time: scheduled starts and fade-outs that ended. The object
    // itself stops (mayStop) only from Update and the queries, so that a fade-out, source switch and PlayNow issued
    // together (even with a zero fade time) act on the same live object.
    void Refresh(bool mayStop)
    {
        if (m_Stopped) return;
        float now = Time.time;
        if (m_Scheduled)
        {
            float start = -1f;
            if ((object)m_After != null)
            {
                float end = m_After.StopTime;
                if (end >= 0f) start = end + m_AfterDelta;
            }
            else
            {
                start = m_ScheduledTime;
            }
            if (start < 0f || start > now) return;
            m_Scheduled = false;
            m_After = null;
            StartChannel(m_Primary, m_Primary.audioID, start);
        }
        EndChannel(m_Primary, now);
        EndChannel(m_Secondary, now);
        if (mayStop && !m_Primary.playing && !m_Secondary.playing)
        {
            float lastEnd = Mathf.Max(m_Primary.endTime, m_Secondary.endTime);
            StopNow(lastEnd >= 0f ? lastEnd : now);
        }
    }

    // Stops a channel whose fade-out or clip has run out, noting when it ended.
    static void EndChannel(Channel c, float now)
    {
        if (!c.playing) return;
        if (c.stopWhenFaded && now >= c.fadeStart + c.fadeDuration)
        {
            c.playing = false;
            c.endTime = c.fadeStart + c.fadeDuration;
        }
    }

    void Update()
    {
        Refresh();
    }

    void OnDestroy()
    {
        if (!m_Stopped)
        {
            m_Stopped = true;
            m_StopTime = Time.time;
            m_Primary.playing = false;
            m_Secondary.playing = false;
        }
        AudioController.Unregister(this);
    }
}
