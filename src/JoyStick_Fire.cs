/*
 * Finds the UI camera and turns on manual aiming at start. Its one working routine, LockTarget,
 * picks from a list the enemy tank nearest to the player's turret forward direction, within
 * lockAngle degrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoyStick_Fire : MonoBehaviour
{
    private RaycastHit hit;
    private float time;
    private bool downing;
    private Camera uiCam;
    public bool switchMode;

    TankBase currentTarget;
    /// <summary>
    /// Static, so a change applies to every instance; degrees, as compared against Vector3.Angle.
    /// </summary>
    public static float lockAngle = 5;

    void Awake()
    {

        

    }

    // Use this for initialization
    void Start()
    {
        uiCam = GameObject.FindObjectOfType<UICamera>().GetComponent<Camera>();
        SysEnv.manualAim = true;
    }

    void OnClick()
    {
         
    }

    void UpdatePaota(Transform paota, float spd)
    {
       
    }

    TankBase LockTarget(List<TankBase> list)
    {
        TankBase player = TankPlayer.instance;
        float minAngle = 360;
        TankBase angleMin = null;
        foreach (TankBase t in list)
        {
            if (t.m_teamID != player.m_teamID)
            {
                // Target position in turret-local space, where z > 0 means the target is in front
                // of the turret.
                Vector3 localPosition = player.dummy_paota.transform.InverseTransformPoint(t.transform.position);    //自身与目标坦克的相对位置
                if (localPosition.z > 0)     //如果目标坦克的Z轴正方向在自身坦克Z轴正方向，即在前方
                {
                    var dir = t.transform.position - player.transform.position;
                    // Replaces the height offset with the y of the turret's forward vector before
                    // the angle test.
                    dir.y = player.dummy_paota.forward.y;
                    float angle = Vector3.Angle(dir, player.dummy_paota.forward);     //当前的角度
                    // Example with lockAngle 5: targets at 3° and 4° give the 3° one, and a target
                    // at 6° is never chosen.
                    if (angle < lockAngle && angle < minAngle) //选择最小的那个角度在lockAngle范围之内的目标坦克
                    {
                        minAngle = angle;
                        angleMin = t;
                    }
                }
            }
        }
        // Null when no enemy is in front and inside the cone, including for an empty list.
        return angleMin;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
