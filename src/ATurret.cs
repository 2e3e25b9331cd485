using UnityEngine;

/// <summary>
/// A tank's gun as a weapon: where and which way it fires, and its cooldown. A cooldown runs from
/// startFireTime to nextFireTime; the gun can fire once Time.time has passed nextFireTime.
/// A gun with a magazine (running fire) holds runningLoad shells at most and currentRunningLoad
/// now: between two shells of one magazine it waits the per-shell time (LoadBulletCD), after the
/// last one the full reload (LoadBulletSpeed). The times are read from the owner's attributes when
/// they are needed, so changes sent by the server (a wounded loader) apply at once.
/// </summary>
public abstract class ATurret : ITurret
{
    public TankBase owner;
    public float nextFireTime;
    public float startFireTime;
    public bool burst;
    public bool isRunningFire;
    public int currentRunningLoad;
    public int runningLoad;

    protected float cd;
    protected Transform transform;
    protected Transform firePos;
    protected Vector3 fireDir;
    protected float fireAngle;

    /// <summary>
    /// What follows a shot: the recoil on the hull and the owner's fire callback.
    /// </summary>
    public virtual void PostFire()
    {
        if (owner == null)
        {
            return;
        }
        if (owner.motor != null)
        {
            owner.motor.AddFireForce();
        }
        if (owner.fireCallback != null)
        {
            owner.fireCallback();
        }
    }

    /// <summary>
    /// Called every frame while the tank fights: a finished cooldown ends the burst.
    /// </summary>
    public virtual void Update()
    {
        if (burst && Time.time > nextFireTime)
        {
            burst = false;
        }
    }

    /// <summary>
    /// Fires at once: the cooldown starts now (unless updatecd is false) and the shot's effects
    /// follow.
    /// </summary>
    public virtual void Fire(bool updatecd = true)
    {
        if (updatecd)
        {
            UpdateCD();
        }
        PostFire();
    }

    public virtual bool CanFire()
    {
        if (isRunningFire && currentRunningLoad <= 0)
        {
            return false;
        }
        return Time.time > nextFireTime;
    }

    /// <summary>
    /// Starts the cooldown of a shot just fired: one shell leaves the magazine, and the wait is the
    /// time for the next shell plus extra seconds.
    /// </summary>
    public virtual void UpdateCD(float extra = 0f)
    {
        if (isRunningFire && currentRunningLoad > 0)
        {
            currentRunningLoad--;
        }
        startFireTime = Time.time;
        nextFireTime = startFireTime + GetCD() + extra;
    }

    /// <summary>
    /// Ends the running cooldown: the gun is ready now.
    /// </summary>
    public virtual void ResetCD()
    {
        startFireTime = Time.time;
        nextFireTime = Time.time;
    }

    /// <summary>
    /// Recomputes the end of the running cooldown from its start, after the cooldown length changed.
    /// </summary>
    public virtual void UpdateNextFireCD()
    {
        nextFireTime = startFireTime + GetCD();
    }

    /// <summary>
    /// Starts counting the cooldown from now.
    /// </summary>
    public virtual void SetStartTime()
    {
        startFireTime = Time.time;
        nextFireTime = startFireTime + GetCD();
    }

    /// <summary>
    /// The length in seconds of the cooldown before the next shot: the per-shell time while the
    /// magazine still holds shells, otherwise the reload. Without attributes it is the value last
    /// given to SetCD.
    /// </summary>
    public virtual float GetCD()
    {
        if (owner != null && owner.dataManager != null)
        {
            TankAttrEnum attr = (isRunningFire && currentRunningLoad > 0) ? TankAttrEnum.TANK_PRO_LoadBulletCD : TankAttrEnum.TANK_PRO_LoadBulletSpeed;
            float value = owner.dataManager.GetRuntimeAttr(attr);
            if (value > 0f)
            {
                cd = value;
            }
        }
        return cd;
    }

    public void SetCD(float f)
    {
        cd = f;
    }

    /// <summary>
    /// The part of the running cooldown still to wait, from 1 just after a shot to 0 when ready.
    /// </summary>
    public float GetCDPercent()
    {
        float remain = nextFireTime - Time.time;
        if (remain <= 0f)
        {
            return 0f;
        }
        float total = nextFireTime - startFireTime;
        if (total <= 0f)
        {
            total = GetCD();
        }
        if (total <= 0f)
        {
            return 0f;
        }
        return Mathf.Clamp01(remain / total);
    }

    /// <summary>
    /// Turns running fire on for a magazine of total shells holding loaded now, with gap seconds as
    /// the cooldown running at the moment.
    /// </summary>
    public void SetRunningFire(int total, int loaded, float gap)
    {
        isRunningFire = total > 0;
        runningLoad = total;
        currentRunningLoad = loaded;
        cd = gap;
    }

    /// <summary>
    /// The shells left in the magazine.
    /// </summary>
    public int GetRuningNum()
    {
        return currentRunningLoad;
    }

    public void SetBurst(bool b)
    {
        burst = b;
    }

    /// <summary>
    /// The speed of this gun's shells: the TankGun row of the owner's calibre (0 when there is none).
    /// </summary>
    public float GetFireSpeed()
    {
        if (owner == null)
        {
            return 0f;
        }
        Table.TankGun row;
        if (Table.TankGun.datas.TryGetValue(owner.GetGunCaliber(), out row))
        {
            return row.Speed;
        }
        return 0f;
    }

    /// <summary>
    /// Aims the next shot the way the fire control gives it (scatter included).
    /// </summary>
    public void PreFire()
    {
        SetFireDir(TankFireControl.GetFireDir(owner));
    }

    public void SetFireAngle(float f)
    {
        fireAngle = f;
    }

    public float GetFireAngle()
    {
        return fireAngle;
    }

    public void SetFireDir(Vector3 dir)
    {
        fireDir = dir;
    }

    public Vector3 GetFireDir()
    {
        return fireDir;
    }

    public void SetTransform(Transform t)
    {
        transform = t;
    }

    public Transform GetTransform()
    {
        return transform;
    }

    public void SetFirePos(Transform t)
    {
        firePos = t;
    }

    public Transform GetFirePos()
    {
        return firePos;
    }
}
