// Stand-in for Unity's UnityEngine.Input (engine not served here): no device; keys, mouse, axes and touches are what
// the host sets through EngineHost (none by default). "Down"/"Up" compare this frame with the last one.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // What the host holds down now, and what each frame saw.
        internal static readonly HashSet<KeyCode> s_HostKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> s_HostAxes = new Dictionary<string, float>();
        internal static Vector3 s_HostMouse;
        internal static Touch[] s_HostTouches = new Touch[0];

        static HashSet<KeyCode> s_Frame = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Prev = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];

        internal static void Reset()
        {
            s_HostKeys.Clear();
            s_HostAxes.Clear();
            s_HostMouse = Vector3.zero;
            s_HostTouches = new Touch[0];
            s_Frame.Clear();
            s_Prev.Clear();
            s_Touches = new Touch[0];
        }

        internal static void BeginFrame()
        {
            HashSet<KeyCode> t = s_Prev;
            s_Prev = s_Frame;
            s_Frame = t;
            s_Frame.Clear();
            s_Frame.UnionWith(s_HostKeys);
            s_Touches = (Touch[])s_HostTouches.Clone();
        }

        public static bool GetKey(KeyCode key) { return s_Frame.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Frame.Contains(key) && !s_Prev.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_Frame.Contains(key) && s_Prev.Contains(key); }

        static KeyCode MouseKey(int button) { return KeyCode.Mouse0 + button; }

        public static bool GetMouseButton(int button) { return GetKey(MouseKey(button)); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(MouseKey(button)); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(MouseKey(button)); }

        public static bool anyKey { get { return s_Frame.Count > 0; } }
        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyCode k in s_Frame) if (!s_Prev.Contains(k)) return true;
                return false;
            }
        }

        public static Vector3 mousePosition { get { return s_HostMouse; } }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis the host never set gives 0 in this stub, where Unity throws an
            // ArgumentException for an axis not set up in the input manager; there is no smoothing
            // either.
            return s_HostAxes.TryGetValue(axisName, out v) ? v : 0f;
        }

        /// <summary>
        /// The same value as GetAxis here, since no smoothing is applied to either.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// Always false and mousePresent always true, whatever the machine has.
        /// </summary>
        public static bool touchSupported { get { return false; } }
        public static bool mousePresent { get { return true; } }

        public static Touch GetTouch(int index) { return s_Touches[index]; }

        /// <summary>
        /// Always zero in this stub; Unity reads the device accelerometer.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329
    }
}
