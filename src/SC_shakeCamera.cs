using UnityEngine;

/// <summary>
/// Camera shake. Each shakeCamera call (made every frame of an effect's shaking time) keeps the main
/// camera shaking for another shakeDuration seconds: after the camera has been placed for the frame,
/// it is pushed off by up to shakeAmount in a random direction, fading out. The push of the frame
/// before is taken back first when nothing else has moved the camera since, so pushes never add up.
/// </summary>
public class SC_shakeCamera : MonoBehaviour
{
    private static SC_shakeCamera instance;

    public float shakeAmount = 0.3f;
    public float shakeDuration = 0.2f;

    private float remaining;
    private Vector3 lastOffset;
    private Vector3 lastPlaced;

    public static void shakeCamera()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        if (instance == null || instance.gameObject != cam.gameObject)
        {
            instance = cam.gameObject.GetComponent<SC_shakeCamera>();
            if (instance == null)
            {
                instance = cam.gameObject.AddComponent<SC_shakeCamera>();
            }
        }
        instance.remaining = instance.shakeDuration;
    }

    void LateUpdate()
    {
        if (lastOffset != Vector3.zero)
        {
            if (transform.localPosition == lastPlaced)
            {
                transform.localPosition -= lastOffset;
            }
            lastOffset = Vector3.zero;
        }
        if (remaining <= 0)
        {
            return;
        }
        remaining -= Time.deltaTime;
        if (remaining <= 0)
        {
            return;
        }
        lastOffset = Random.insideUnitSphere * (shakeAmount * remaining / shakeDuration);
        transform.localPosition += lastOffset;
        lastPlaced = transform.localPosition;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
