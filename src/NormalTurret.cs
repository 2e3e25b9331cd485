/*
 * Handles a tank turret's fire timing and, in running-fire mode, a load of consecutive shots. The
 * constructor places a fire-point object near the barrel. Fire sends a request through UpBattle.
 * UpdateCD, run after each shot, uses up one shot of the load and sets the next fire time. Update
 * then refills an empty load once the cooldown ends and plays a cooldown-complete sound only after
 * a full reload.
 */
using UnityEngine;


public class NormalTurret : ATurret
{
    /// <summary>
    /// True when the pending cooldown is a full reload, meaning the load ran out or nothing has
    /// been fired yet; only then does Update play the completion sound.
    /// </summary>
    private bool longCD;
    //当前炮弹是否发射完过，防止过度产生cd完成音效
    protected bool cdCompleted = false;
    //记录当前连续发射累积
    protected int runningCount = 0;

    public NormalTurret(TankBase o)
    {
        longCD = true;
        owner = o;
        Transform dummy = owner.GetDummy("d_paota");
        Transform firePos = owner.GetDummy("d_paoguan");
        if (firePos != null)
        {
            SetTransform(firePos);
            GameObject go = new GameObject("d_paoguan(Clone)");
            go.transform.position = firePos.transform.position;
            go.transform.parent = firePos.transform.parent;
            // diff holds the barrel parent's position in the d_paota dummy's local space. The
            // clone is moved back along the barrel's forward axis by its z, so a z of 0.5 shifts
            // it back 0.5 units.
            var diff = dummy.InverseTransformPoint(firePos.parent.position);
            go.transform.position -= firePos.forward * diff.z;
            SetFirePos(go.transform);
        }
    }

    public override void PostFire()
    {
        if (owner is TankPlayer)
        {
            TurrentAccuracy.instance.OnFire();
        }
        base.PostFire();
    }

    public override void Update()
    {
        // This runs once per cooldown, because only UpdateCD clears cdCompleted.
        if (Time.time > nextFireTime && !cdCompleted)
        {
            cdCompleted = true;
            burst = false;
            if (isRunningFire && currentRunningLoad == 0)
            {
                int bulletRemain = owner.CurrentBulletRemain();
                // The refill is capped at the bullets left, e.g. runningLoad 5 with 3 remaining
                // gives a load of 3.
                if (bulletRemain < runningLoad)
                    currentRunningLoad = bulletRemain;
                else
                    currentRunningLoad = runningLoad;
            }

            if (longCD) { BattleSoundManager.PlayCDCompleted(owner); longCD = false; }
        }
        else { if (burst) { GetCD(); } }
    }

    public override void Fire(bool updatecd = true)
    {
        if (SysEnv.firstBattleGuide)
        {
            // In guide mode, the cooldown is started here at the moment of firing.
            startFireTime = Time.time; nextFireTime = GetCD() + startFireTime;
        }
        UpBattle.SendFireRequest(owner);
    }

    //判断条件
    public override bool CanFire()
    {
        if (this.isRunningFire)
        {
            if (currentRunningLoad > 0 && Time.time > nextFireTime)
            {
                return true;
            }
        }
        else if(Time.time > nextFireTime)
        {
            return true;
        }
        return false;
    }

    public override void UpdateCD(float extra = 0f)
    {
        TankBase to = owner;

        if (isRunningFire && currentRunningLoad > 0)
        {
            currentRunningLoad--;
        }

        // An empty load marks the next cooldown as a full reload.
        if (currentRunningLoad == 0)
        {
            longCD = true;
        }

        startFireTime = Time.time;
        // For example, GetCD 2 with extra 0.5 allows the next shot 2.5 s from now.
        nextFireTime = GetCD() + startFireTime + extra;
        cdCompleted = false;
    }

    public override void ResetCD()
    {
        base.ResetCD();
    }

    public override void UpdateNextFireCD()
    {
        // This recomputes from the stored start time, so a changed cooldown applies to the reload
        // already in progress.
        nextFireTime = GetCD() + this.startFireTime;
    }

    public override void SetStartTime()
    {
        // NextFireRemainCD is divided by 1000, so 1500 becomes 1.5 s. The start time is then set
        // to that moment, so UpdateNextFireCD counts a full GetCD from there.
        nextFireTime = Time.time + (BattlePlayer.self.pro.NextFireRemainCD) / 1000.0f;
        startFireTime = nextFireTime;
    }
}
