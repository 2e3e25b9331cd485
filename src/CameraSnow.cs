/*
 * Each frame, keeps this object height units straight above the main camera, following its x and
 * z.
 */
using UnityEngine;
public class CameraSnow : MonoBehaviour
{
    public float height = 40;
    void Update()
    {
        if (Camera.main != null)
        {
            Vector3 pos = Camera.main.transform.position;
            pos.y = pos.y + height;
            transform.position = pos;
        }

    }


}
