/*
 * Turns a turret toward a target tank's hit point or a fixed look position and passes that point
 * to its gun. Update calls UpdateTurret only when the part is not broken. On the player's tank it
 * needs a target or a nonzero lookPos; on other tanks it needs a target. Init must run first to
 * find the TankBase, and UpdateParameters loads the turn rate in degrees per second.
 */
using UnityEngine;

public class TankPart_Turret : APart
{
    protected TankBase tank;
    /// <summary>
    /// Vector3.zero counts as no look position in Update's player check.
    /// </summary>
    protected Vector3 lookPos;

    protected float paotaSpd;
    protected TankBase target;

    public TankPart_Gun gun;

    public bool moving;
    protected float speed;
    private Vector3 lookat;

    public TankPart_Turret(Transform t, IPart parent)
        : base(t, parent)
    {
        lookPos = Vector3.zero;
        paotaSpd = 60.0f;
        lookat = Vector3.zero;

        base.SetType(TankPartEnum.turret);
    }

    public void SetLookAt(TankBase tb)
    {
        target = tb;
    }

    public void SetLookAt(Vector3 v)
    {
        lookPos = v;
    }

    public override void Update()
    {
        if (!broken)
        {
            if (tank.isPlayer)
            {
                if (lookPos != Vector3.zero || target != null)
                    UpdateTurret();
            }
            else
            {
                if (target != null)
                    UpdateTurret();
            }
        }
    }

    private void UpdateTurret()
    {
        if (target != null)
        {
            // A set target overrides lookPos.
            lookat = target.GetDummyHit().position;
        }
        else
        {
            lookat = lookPos;
        }

        // Projecting the offset onto the right and forward axes drops its up component, so the
        // turret yaws within its own plane.
        Vector3 forwardDelta = Vector3.Project(lookat - transform.position, transform.right);
        Vector3 upDelta = Vector3.Project(lookat - transform.position, transform.forward);
        Vector3 direction = forwardDelta + upDelta;
        Quaternion r = Quaternion.LookRotation(direction, transform.up);
        // The crew skill and the boost change a copy, so paotaSpd keeps the value UpdateParameters
        // loaded and the speed does not grow from frame to frame.
        float spd = paotaSpd;
        CrewSkillManager.ProcessSkill(tank, (byte)CrewSkillType.GUNNER_7, ref spd);

        // A base rate of 60 becomes 90 degrees per second before any skill change.
        spd *= 1.5f;//炮塔转速提升

        float anger = Quaternion.Angle(transform.rotation, r);
        // timeSpd is the number of seconds the remaining turn needs. For 45° at 90°/s that is 0.5
        // s, so with a 0.02 s frame the Lerp moves 4% of the way. When the turn would finish
        // within this frame, the fraction becomes 1 and moving is false. A rate of 0 makes timeSpd
        // infinite, so the fraction is 0 and the turret holds still.
        float timeSpd = anger / spd;

        if (timeSpd < Time.deltaTime)
        {
            moving = false;
            timeSpd = Time.deltaTime;
        }
        else
        {
            moving = true;
        }
        transform.rotation = Quaternion.Lerp(transform.rotation, r, Time.deltaTime / timeSpd);

        // gun must be assigned, as it is called unconditionally.
        gun.Aim(lookat);
    }

    public override void UpdateParameters()
    {
        if (tank != null)
        {
            paotaSpd = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_TurretRotateSpeed);
            // A player's tank keeps a rate of 0, while other tanks fall back to 30.
            if (paotaSpd == 0 && !tank.isPlayer)
            {
                paotaSpd = 30;
            }
        }
        else
        {
            UnityEngine.Debug.LogError("tank is null");
        }
    }

    public override void Init()
    {
        if (this.parent != null)
        {
            tank = this.parent.GetTransform().gameObject.GetComponent<TankBase>();
        }

    }

    
}
