// Stand-in for Unity's UnityEngine.Time (engine not served here): time advances by a fixed step per frame
// (EngineHost.FrameStep), never by the wall clock, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time;
        static float s_DeltaTime;
        static float s_UnscaledTime;
        static float s_UnscaledDeltaTime;
        static float s_FixedTime;
        static float s_FixedDeltaTime = 0.02f;
        static float s_TimeScale = 1f;
        static float s_LevelLoadTime;
        static int s_FrameCount;
        static bool s_InFixedStep;

        internal static void Reset()
        {
            s_Time = 0f;
            s_DeltaTime = 0f;
            s_UnscaledTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_FixedTime = 0f;
            s_FixedDeltaTime = 0.02f;
            s_TimeScale = 1f;
            s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
        }

        internal static void BeginFrame(float step)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = step;
            s_UnscaledTime += step;
            s_DeltaTime = step * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        // True while another fixed step fits before the frame's time; Time.deltaTime is fixedDeltaTime inside it.
        internal static bool NextFixedStep()
        {
            if (s_FixedDeltaTime <= 0f || s_FixedTime + s_FixedDeltaTime > s_Time + 1E-05f)
            {
                s_InFixedStep = false;
                return false;
            }
            s_FixedTime += s_FixedDeltaTime;
            s_InFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps() { s_InFixedStep = false; }

        internal static void MarkLevelLoad() { s_LevelLoadTime = s_Time; }

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        /// <summary>
        /// Unity smooths this value over recent frames; this stub returns the raw frame delta.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static int renderedFrameCount { get { return s_FrameCount; } }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        /// <summary>
        /// Unity caps each frame's deltaTime at this value; this stub only stores it, and
        /// BeginFrame never reads it.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }
}
