/*
 * Hides its own GameObject on start and reactivates it after delayTime seconds.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    public float delayTime = 1f;

    private void Start()
    {
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    private void DelayFunc()
    {
        gameObject.SetActive(true);
    }
}
