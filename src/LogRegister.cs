/*
 * When isRun is set at Awake, makes this component the static instance and subscribes OnLog to
 * Application.logMessageReceived; OnDestroy unsubscribes it.
 */
using UnityEngine;



public class LogRegister : MonoBehaviour
{

    public bool isLog = false;
    public bool isRun = true;
    public static LogRegister instance;

    private string m_logs;
    private Vector2 m_scroll;
    private int logCount;
    void Awake()
    {
        if (isRun)
        {
            instance = this;
            Application.logMessageReceived += OnLog;
        }
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= OnLog;
    }
    void OnLog(string message, string stacktrace, LogType type)
    {
        if (!Application.isPlaying)
            return;
    }

    /// <summary>
    /// Resets the stored log text and count.
    /// </summary>
    public void clear()
    {
        this.logCount = 0;
        this.m_logs = string.Empty;
    }

}
