/*
 * Turns the gun toward a point each frame within pitch limits. SetLookAt stores the point, Update
 * calls Aim with it, and Aim pitches the transform toward it at up to 30 degrees per second,
 * setting limited when the point lies outside the allowed pitch. Init finds the TankBase on the
 * parent's transform, and UpdateParameters needs it to load the limits.
 */
using UnityEngine;

public class TankPart_Gun : APart {
    protected float gunElevation;//炮身上下值
    protected float gunDepression;
    protected TankBase tank;
    protected Vector3 lookPos;
    protected TankBase target;
    public bool limited;
    public TankPart_Gun(Transform t, IPart parent) : base(t, parent) {
        gunElevation = 20f;
        gunDepression = 20f;
        lookPos = Vector3.zero;
        SetType(TankPartEnum.gun);
    }

    public float Angle(Vector3 pos) {
        Vector3 p = pos - transform.position;

        float angle = Common.GetAngle(Vector3.Angle(transform.forward, p));

        return angle;
    }
    /// <summary>
    /// A broken gun keeps its current rotation and its limited flag.
    /// </summary>
    public void Aim(Vector3 pos) {
        if(!broken)
        {
            limited = false;
            lookPos = pos;
            float speed = 30f;
            Quaternion prev = transform.rotation;
            //转向pos
            transform.LookAt(lookPos);
            Vector3 euler = transform.localEulerAngles;
            // A local pitch of 350 becomes -10, so it can be compared with the signed limits.
            if (euler.x > 180)
            {
                euler.x = euler.x - 360;
            }
            if (euler.x < -gunElevation | euler.x > gunDepression)
            {
                limited = true;
            }
            euler.x = Common.ClampAngle(euler.x, -gunElevation, gunDepression);
            euler.y = euler.z = 0;
            transform.localEulerAngles = euler;
            // Starts from the previous rotation, so the gun turns at most speed*deltaTime degrees
            // this frame instead of snapping.
            transform.rotation = Quaternion.RotateTowards(prev, transform.rotation, speed * Time.deltaTime);
        }
        
    }

    public override void LateUpdate() {
    }

    public override void Update() {
        Aim(lookPos);
    }

    public override void UpdateParameters() {
        // Until Init has found the tank, the 20-degree defaults from the constructor stay in
        // place.
        if (tank != null) {
            gunElevation = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_TurretUpAngel);
            gunDepression = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_TurretDownAngel);
        } else {
            Debug.LogError("tank is null");
        }
    }
    public override void Init() {
        if (parent != null) {
            tank = parent.GetTransform().gameObject.GetComponent<TankBase>();
        }
    }
    public void SetLookAt(Vector3 v) {
        lookPos = v;
    }

    public void SetLookAt(TankBase tb) {
        target = tb;
    }
}
