/*
 * Drives the player's on-screen aim circle and publishes aimPercent, which
 * TankFireControl.GetFireDir multiplies into the player's accuracy. The constructor stores itself
 * in the static instance, measures how large the accuracy value looks 100 units ahead of the
 * camera, and subscribes to PlayerFire, whose static handler only raises a flag. Each Update
 * builds a target radius, adds spread for turret turning, hull rotation, speed and firing, and
 * eases currentUIRadius toward it. It then draws the circle and derives aimPercent. SetFov and
 * SetSnipe rescale the radius when the zoom changes.
 */
using UnityEngine;

public class TurrentAccuracy
{
    public enum Type
    {
        MoveTank,
        MovePaota,
    }

    public float currentAimTime;

    private Circle uiAim;
    private TankBase tank;
    public static TurrentAccuracy instance;
    /// <summary>
    /// Starts as orgMinSpreadRadius and is rescaled by UpdateMinSpreadRadius when the accuracy
    /// attribute changes.
    /// </summary>
    protected float minSpreadRadius;    //百分之50的偏移半径

    /// <summary>
    /// The static event handler sets this flag, and Update consumes it and clears it.
    /// </summary>
    private static bool fire;

    /// <summary>
    /// When SetSnipe is called in frame N, Update returns early in frames N, N+1 and N+2.
    /// </summary>
    private int nextUpdateTime = 0;

    /// <summary>
    /// Stays 0 until the first SetFov, so SetSnipe does not rescale before then.
    /// </summary>
    private float lastFov = 0;

    protected float orgOneHundred = 0;
    protected float orgMinSpreadRadius = 0;

    private float currentUIRadius;

    private float minSize = 0.3f;
    private float maxSize = 0.6f;
    private float lastOffset;

    private float fov = 60;
    public float aimPercent = 1;

    private float nextFireUpdate;


    public float fadeout = 1;

    public TurrentAccuracy(TankBase tank, GameObject g)
    {
        // The last tracker constructed becomes the one that GetFireDir reads.
        instance = this;
        uiAim = g.GetComponent<Circle>();
        this.tank = tank;
        currentUIRadius = 0f;
        InitMinSpreadRadius();
        Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.PlayerFire, OnRecvBattleEvent);
    }

    protected static void OnRecvBattleEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.PlayerFire:
                {
                    fire = true;
                }
                break;
            default:
                break;

        }

    }

    public void SetSnipe()
    {
        nextUpdateTime = Time.frameCount + 2;

        if (lastFov != 0)
        {
            // Keeps the circle covering the same view angle. A zoom from 60 to 20 triples the
            // radius, so 10 becomes 30.
            currentUIRadius *= lastFov / fov;
        }
    }

    public void SetFov(float f)
    {
        lastFov = fov;
        fov=f;
    }

    private void InitMinSpreadRadius()
    {
        orgOneHundred = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_OneHundredAccuracy);
        // Camera.main and SystemLoader.uiRoot must exist when the tracker is constructed. Two
        // points 100 units ahead, one raised by the accuracy value, are projected to UI space, and
        // their distance divided by the UI root's scale becomes the base radius.
        Vector3 pos = Camera.main.transform.position + Camera.main.transform.forward * 100f;
        Vector3 scrPos0 = Common.TransformWorldToUIPos(pos, Vector3.zero);
        Vector3 scrPos1 = Common.TransformWorldToUIPos(pos + Vector3.up * orgOneHundred, Vector3.zero);
        Vector3 vector31 = scrPos0 - scrPos1;
        Vector3 distance = vector31 / SystemLoader.uiRoot.transform.localScale.x;
        orgMinSpreadRadius = distance.magnitude;
        minSpreadRadius = orgMinSpreadRadius;
        float attrValue = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_AimTime);
    }

    public void UpdateMinSpreadRadius()
    {
        float current = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_OneHundredAccuracy);
        // Scales the radius in proportion to the accuracy. If accuracy 0.4 gave a radius of 20,
        // then 0.3 gives 15.
        minSpreadRadius = orgMinSpreadRadius * current / orgOneHundred;
    }

    public void OnFire()
    {
        currentAimTime = 1;
    }

    public void Update(bool snipe, Vector3 lookat, float pataDelta, bool locked)
    {
        // Leaves the radius unchanged during the frames that SetSnipe skips.
        if (Time.frameCount <= nextUpdateTime) return;

        float f0 = Vector3.Distance(lookat, tank.dummy_paoguan.transform.position);

        f0 = Mathf.Clamp(f0, 100f, 400f);
        float attrValue = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_AimTime);
        TankPart_Motor m = TankPlayer.instance.motor;
        float f1 = Mathf.Abs(m.currentRotSpeed);
        float f2 = m.rotSpeed * Time.deltaTime;

        float maxDelta = 0.04f;
        if (pataDelta > maxDelta)
            pataDelta = maxDelta;

        //读取体态配置数据

        Table.TankComponentBody body = Table.TankComponentBody.Get(tank.data.BodyID);
        // A table value of 100 becomes 0.3, which adds 30 percent of the target radius when that
        // spread applies.
        float SPREAD_VALUE_FACTOR = 0.003f;
        float AimSpread1 = body.AimSpread1 * SPREAD_VALUE_FACTOR; //配置数据:开火后偏移计数
        float AimSpread2 = body.AimSpread2 * SPREAD_VALUE_FACTOR;
        float AimSpread3 = body.AimSpread3 * SPREAD_VALUE_FACTOR;
        float AimSpread4 = body.AimSpread4 * SPREAD_VALUE_FACTOR; //配置数据:坦克偏转偏移比例
        float AimSpread5 = body.AimSpread5 * SPREAD_VALUE_FACTOR;
        float AimSpread6 = body.AimSpread6 * SPREAD_VALUE_FACTOR; //配置数据:坦克速度偏移比例
        float AimSpread7 = body.AimSpread7 * SPREAD_VALUE_FACTOR; //配置数据:急转弯偏移比例
        float AimSpread8 = body.AimSpread8 * SPREAD_VALUE_FACTOR;

        //读取坦克加载的技能数据

        CrewSkillManager.ProcessSkill(tank, 3, ref AimSpread1);
        CrewSkillManager.ProcessSkill(tank, 8, ref AimSpread3);
        CrewSkillManager.ProcessSkill(tank, 8, ref AimSpread6);
        CrewSkillManager.ProcessSkill(tank, 9, ref AimSpread2);
        CrewSkillManager.ProcessSkill(tank, 9, ref AimSpread5);
        CrewSkillManager.ProcessSkill(tank, 11, ref AimSpread4);
        CrewSkillManager.ProcessSkill(tank, 11, ref AimSpread7);

        float rate = 1;
        float fov = UIAiming.Instance().defaultFov;
        // The same world angle covers more screen when zoomed. tan(30°)/tan(10°) is about 3.27 for
        // a default fov of 60 zoomed to 20.
        float scale = Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad) / Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float target;
        if (snipe)
            target = minSpreadRadius * rate * scale;
        else
            target = minSpreadRadius * rate;
        if (tank.IsMoving() | tank.part_turret.moving)
        {
            Table.TankEquip te1 = BattlePlayer.self.GetEquip(1);
            if (te1 != null)
            {
                // An EffectValue1 of 20 shrinks the target to 0.8 of its size.
                target *= (1 - te1.EffectValue1 * 0.01f);
            }
        }
        float s = target;
        float scalec = 0.005f;
        if (snipe)
            scalec *= scale;
        if (tank.part_turret.moving)
        {
            s += AimSpread5 * target;
        }
        if (tank.motor.currentRotSpeed != 0)
        {
            if (tank.motor.hardRot)
                s += AimSpread7 * target;
            else
                s += AimSpread4 * target;
        }

        // At half of maximum speed with AimSpread6 at 0.3, this adds 0.15 of the target.
        s += AimSpread6 * target * tank.motor.currentSpeed / tank.motor.maxSpeed;

        if (fire)
        {
            // Firing bloom applies at most once per second. It goes straight into currentUIRadius
            // so it shows at once. Because the flag is cleared either way, shots inside the
            // cooldown add nothing.
            if (Time.time > nextFireUpdate)
            {
                nextFireUpdate = Time.time + 1;
                s += AimSpread1 * target;
                currentUIRadius += AimSpread1 * target;
            }
            fire = false;
        }
        if (s > currentUIRadius)
        {
            // The radius grows quickly toward s and shrinks toward the bare target at a rate of
            // deltaTime divided by AimTime, so a larger AimTime settles more slowly.
            currentUIRadius = Mathf.Lerp(currentUIRadius, s, Time.deltaTime * 8);
        }
        else
        {
            currentUIRadius = Mathf.Lerp(currentUIRadius, target, Time.deltaTime / attrValue);
        }

        if (uiAim != null)
        {
            // The drawn circle is never smaller than twice the base radius, but aimPercent uses
            // the unclamped radius.
            if (currentUIRadius < orgMinSpreadRadius * 2)
            {
                uiAim.SetRadius(orgMinSpreadRadius * 2f);
            }
            else
            {
                uiAim.SetRadius(currentUIRadius);
            }
        }

        // A settled circle gives 1. A radius of 30 against a target of 20 gives 1.5.
        aimPercent = currentUIRadius / target;

        if (aimPercent < 0)
        {
            aimPercent = 0;
        }
    }
}
