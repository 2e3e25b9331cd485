using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle attributes of one tank (TankAttrEnum). They are held as the battle server sends them
/// (BattleRoomPlayerPro, TankAttrPair): whole numbers with two implied decimals, so 2550 hit points
/// are 25.5, 3600 km/h-hundredths are 36 km/h and a magazine of 300 holds 3 shells; only View and
/// RadioDistance (metres) and the AC states come as they are. GetRuntimeAttr gives the game's units:
/// hit points rounded up to whole points (as BattlePlayer computes maxHP), speeds in km/h, angles in
/// degrees, turning speeds in degrees per second, reload and aim times in seconds.
/// The starting values come from the tank's component rows (Table.TankComponent*), brought into the
/// same units; the server's values replace them through UpdateRuntimeData.
/// </summary>
public class Battle_TankDataManager
{
    protected Dictionary<int, long> runtime = new Dictionary<int, long>();
    protected uint gunCaliber;

    public Battle_TankDataManager(uint tank, uint body, uint engine, uint gun, uint radio, uint track, uint turret, TankBase tb)
    {
        Table.TankComponentBody bodyData;
        if (Table.TankComponentBody.datas.TryGetValue(body, out bodyData))
        {
            // Hull values are already in hundredths in the table.
            Set(TankAttrEnum.TANK_PRO_Hp, bodyData.Hp);
            Set(TankAttrEnum.TANK_PRO_TurretDownAngel, bodyData.TurretDownAngel);
            Set(TankAttrEnum.TANK_PRO_TurretUpAngel, bodyData.TurretUpAngel);
            Set(TankAttrEnum.TANK_PRO_ForwardSpeed, bodyData.ForwardSpeed);
            Set(TankAttrEnum.TANK_PRO_BackSpeed, bodyData.BackSpeed);
            Set(TankAttrEnum.TANK_PRO_ClimbingAngle, bodyData.ClimbingAngle);
            Set(TankAttrEnum.TANK_PRO_Hide, bodyData.StaticHide);
        }
        Table.TankComponentGun gunData;
        if (Table.TankComponentGun.datas.TryGetValue(gun, out gunData))
        {
            gunCaliber = gunData.Caliber;
            // The table counts shells one by one and times in milliseconds.
            Set(TankAttrEnum.TANK_PRO_LoadBulletNum, (long)gunData.LoadBulletNum * 100);
            Set(TankAttrEnum.TANK_PRO_LoadBulletCD, gunData.LoadBulletCD / 10);
            if (gunData.LoadBulletSpeed != 0)
            {
                Set(TankAttrEnum.TANK_PRO_LoadBulletSpeed, gunData.LoadBulletSpeed / 10);
            }
            else if (gunData.Rateire != 0)
            {
                // Rateire is the rate of fire in hundredths of shots a minute: 600 (6 a minute)
                // gives a reload of 10 s.
                Set(TankAttrEnum.TANK_PRO_LoadBulletSpeed, 600000 / gunData.Rateire);
            }
            Set(TankAttrEnum.TANK_PRO_OneHundredAccuracy, gunData.OneHundredAccuracy);
            Set(TankAttrEnum.TANK_PRO_AimTime, gunData.AimTime);
            Set(TankAttrEnum.TANK_PRO_CannonStrength, (long)gunData.Strength * 100);
        }
        Table.TankComponentTurret turretData;
        if (Table.TankComponentTurret.datas.TryGetValue(turret, out turretData))
        {
            Set(TankAttrEnum.TANK_PRO_TurretRotateSpeed, turretData.TurretRotateSpeed);
            Set(TankAttrEnum.TANK_PRO_View, turretData.View);
            Set(TankAttrEnum.TANK_PRO_TurretStrength, (long)turretData.Strength * 100);
        }
        Table.TankComponentEngine engineData;
        if (Table.TankComponentEngine.datas.TryGetValue(engine, out engineData))
        {
            Set(TankAttrEnum.TANK_PRO_POWER, engineData.Power);
            Set(TankAttrEnum.TANK_PRO_EngineStrength, (long)engineData.Strength * 100);
        }
        Table.TankComponentTrack trackData;
        if (Table.TankComponentTrack.datas.TryGetValue(track, out trackData))
        {
            Set(TankAttrEnum.TANK_PRO_WheelSpeed, trackData.WheelSpeed);
            Set(TankAttrEnum.TANK_PRO_TrackStrength, (long)trackData.Strenght * 100);
        }
        Table.TankComponentRadio radioData;
        if (Table.TankComponentRadio.datas.TryGetValue(radio, out radioData))
        {
            Set(TankAttrEnum.TANK_PRO_RadioDistance, radioData.RadioDistance);
        }
    }

    private void Set(TankAttrEnum attr, long value)
    {
        runtime[(int)attr] = value;
    }

    /// <summary>
    /// The attribute in game units (see the class comment); 0 for one never given.
    /// LayoutEffic, the engine output the motor has to move the tank with, is the engine power in
    /// horsepower unless the server has sent a value of its own.
    /// </summary>
    public float GetRuntimeAttr(TankAttrEnum attr)
    {
        long raw;
        bool given = runtime.TryGetValue((int)attr, out raw);
        switch (attr)
        {
            case TankAttrEnum.TANK_PRO_Hp:
                return Mathf.CeilToInt(raw * 0.01f);
            case TankAttrEnum.TANK_PRO_View:
            case TankAttrEnum.TANK_PRO_RadioDistance:
            case TankAttrEnum.TANK_PRO_AC1:
            case TankAttrEnum.TANK_PRO_AC2:
            case TankAttrEnum.TANK_PRO_AC3:
            case TankAttrEnum.TANK_PRO_AC4:
            case TankAttrEnum.TANK_PRO_AC5:
            case TankAttrEnum.TANK_PRO_AC6:
                return raw;
            case TankAttrEnum.TANK_PRO_LayoutEffic:
                if (!given)
                {
                    return GetRuntimeAttr(TankAttrEnum.TANK_PRO_POWER);
                }
                break;
        }
        return (float)(raw / 100.0);
    }

    /// <summary>
    /// Stores a value in the server's units, e.g. Hp 1800 for 18 hit points. Numbers the enum does not
    /// name (a TankAttrPair key cast to it) are kept as well.
    /// </summary>
    public void UpdateRuntimeData(TankAttrEnum attr, long value)
    {
        runtime[(int)attr] = value;
    }

    /// <summary>
    /// The gun's calibre in tenths of a millimetre (750 for 75 mm), as the gun table gives it.
    /// </summary>
    public uint GetGunCaliber()
    {
        return gunCaliber;
    }
}
