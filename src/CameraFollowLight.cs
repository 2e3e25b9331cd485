/*
 * Each frame, keeps this light behind and above the main camera, aimed at UIAiming's target tank,
 * if both exist.
 */
using UnityEngine;

//摄像头跟随的灯光跟随
public class CameraFollowLight : MonoBehaviour
{

    public int height = 60;
    void Update()
    {
        if (Camera.main != null && UIAiming.Instance().targetTank != null)
        {
            transform.position = Camera.main.transform.position - Camera.main.transform.forward * 10 + Vector3.up * height;
            transform.LookAt(UIAiming.Instance().targetTank.transform);//朝向
        }

    }
}
