/*
 * Keeps one instance, and later copies destroy their game object. It counts frames and draws the
 * frame rate in green at the top left.
 */
using UnityEngine;

public class UtilFPS : MonoBehaviour
{
    public static UtilFPS m_self;

    private float m_lastInterval;
    private int m_frames;
    private int m_fps;
    private float m_updateInterval = 1.0f;

    private GUIStyle m_guiStyle = new GUIStyle();

    public UtilFPS()
    {
    }

    // Use this for initialization
    void Awake()
    {
        if (m_self == null) {
            m_self = this;
        } else {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        m_fps = 0;
        m_lastInterval = Time.realtimeSinceStartup;
        m_frames = 0;

        m_guiStyle.fontSize = 20;
        m_guiStyle.normal.textColor = Color.green;
    }

    void Update()
    {
        ++m_frames;
        float timeNow = Time.realtimeSinceStartup;
        // Measured on real time, so Time.timeScale has no effect. Example: 75 frames over 1.25
        // seconds gives 60.
        if (timeNow > m_lastInterval + m_updateInterval) {
            m_fps = Mathf.FloorToInt(m_frames / (timeNow - m_lastInterval));
            m_lastInterval = Time.realtimeSinceStartup;
            m_frames = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(20, 20, 200, 40), "FPS: " + m_fps.ToString(), m_guiStyle);
    }

    void OnDestory()
    {
        m_self = null;
    }

    /// <summary>
    /// 返回fps
    /// </summary>
    /// <returns></returns>
    public float GetFPS()
    {
        // Returns the whole-number rate from the last full interval, or 0 before the first
        // interval ends.
        return m_fps;
    }

}
