/*
 * Hides a target object on start or enable and shows it again after delayTime seconds.
 */
using UnityEngine;

public class Delay02 : MonoBehaviour
{
    public GameObject m_delayGameObject;
    public float delayTime = 1f;

    private void Start()
    {
        if (m_delayGameObject != null)
            m_delayGameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    /// <summary>
    /// On first activation OnEnable runs before Start, so both schedule a reveal.
    /// </summary>
    private void OnEnable()
    {
        if (m_delayGameObject != null)
            m_delayGameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }
    private void DelayFunc()
    {
        if (m_delayGameObject != null)
            m_delayGameObject.SetActive(true);
    }
}
