/*
 * Turns two child icons, body and turret, each frame to show the tank hull and turret relative to
 * the main camera's heading. The instance starts hidden and is shown through the static Activate.
 */
using UnityEngine;

public class UIBattleTankDirection : MonoBehaviour
{
    public static UIBattleTankDirection instance;
    protected Transform turret;
    protected Transform body;
    void Awake()
    {
        instance = this;
        turret = transform.FindChild("turret");
        body = transform.FindChild("body");
        gameObject.SetActive(false);
            
    }

    public static void Activate(bool b)
    {
        if (instance != null)
        {
            instance.gameObject.SetActive(b);
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        if (TankPlayer.instance != null && Camera.main != null)
        {
            Vector3 v3 = Vector3.zero;
            var camera_rotation = Camera.main.transform.rotation;
            var angele = camera_rotation.eulerAngles;
            // Z is camera yaw minus hull yaw; camera 90 and hull 30 give 60. The value is not
            // wrapped, so camera 10 and hull 350 give -340, the same turn as 20.
            v3.z = angele.y - TankPlayer.instance.transform.rotation.eulerAngles.y;
            body.localEulerAngles = v3;

            var camera_rotation1 = Camera.main.transform.rotation;
            var angele1 = camera_rotation1.eulerAngles;
            v3.z = angele1.y - TankPlayer.instance.tankParts.paota.transform.rotation.eulerAngles.y;
            turret.localEulerAngles = v3;
        }
    }

}
