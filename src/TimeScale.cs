using UnityEngine;

public class TimeScale : MonoBehaviour
{
    public float m_var = 1;

    public TimeScale()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so any other change to Time.timeScale is overwritten while this
        // is active.
        Time.timeScale = m_var;
    }
}
