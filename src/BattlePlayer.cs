/*
 * Wraps one battle participant by binding a spawned TankBase to the server's room entry (basic)
 * and an optional stats record (pro). The constructor places and orients the tank and fills its
 * Battle_TankDataManager. It applies the pro stats when they exist and registers the tank in
 * SceneObjectList. It records pilot skills and the static self only when the tank reports
 * isPlayer. After that the class answers lookups: skill effect by id, equipment by id, and
 * read-only views of basic.
 */
using System.Collections.Generic;
using UnityEngine;
using Table;

public class BattlePlayer
{
    public TankBase playerTank;
    public Struct.BattleRoomPlayerInfo basic;
    public Struct.BattleRoomPlayerPro pro;
    /// <summary>
    /// The local player's wrapper, overwritten by every constructed BattlePlayer whose tank has
    /// isPlayer set.
    /// </summary>
    public static BattlePlayer self;
    public int killNum = 0;

    /// <summary>
    /// Keyed by skill id; filled only for the local player. A duplicate id in pro.pilotSkill would
    /// make Dictionary.Add throw.
    /// </summary>
    protected Dictionary<byte, Struct.PilotSkillInfo> skillInfs = new Dictionary<byte, Struct.PilotSkillInfo>();

    public BattlePlayer(TankBase tb, Struct.BattleRoomPlayerInfo s, Struct.BattleRoomPlayerPro p)
    {
        if (tb.isPlayer)
        {
            self = this;
            for (int i = 0; i < p.pilotSkill.Count; i++)//技能初始化
            {
                skillInfs.Add(p.pilotSkill[i].id, p.pilotSkill[i]);
            }
        }

        playerTank = tb;
        basic = s;
        pro = p;

            float x = Common.PVP_ConvertFloat(basic.x);
            float y = Common.PVP_ConvertFloat(basic.y);
            float z = Common.PVP_ConvertFloat(basic.z);

            Vector3 pos = new Vector3(x, y, z);
            // The server's y is discarded: the tank is dropped onto the terrain height at (x, z)
            // plus 1 unit, so it spawns just above ground.
            pos.y = Common.GetTerrainHeight(pos) + 1f;
            tb.transform.position = pos;

            // Rotation uses a different conversion than position; only the yaw is applied, and it
            // is also kept in m_birthRotVec.
            float rotY = Common.PVP_ConvertFloatForFire(basic.rot);
            tb.m_birthRotVec = new Vector3(0, rotY, 0);
            tb.transform.localEulerAngles = tb.m_birthRotVec;

            tb.SetGroup(basic.group.ToString());
            tb.SetPlayerID((uint)basic.userid);
            // The tank starts kinematic, so physics does not move it until something re-enables
            // it, as TankAIOnline.Activate does in its delegated branch.
            tb.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            tb.dataManager = new Battle_TankDataManager((uint)basic.tankID, (uint)basic.BodyID, (uint)basic.EngineID, (uint)basic.GunID, (uint)basic.RadioID, (uint)basic.TrackID, (uint)basic.TurretID, tb);
            Battle_TankDataManager m = tb.dataManager;
            tb.dataManager.UpdateRuntimeData(TankAttrEnum.TANK_PRO_Hp, (long)basic.CurHp);
            // Max HP is the server Hp scaled by 0.01 and rounded up: Hp 1234 gives 12.34, which
            // becomes 13. CurHp is stored unscaled.
            tb.maxHP = Mathf.CeilToInt(s.Hp * 0.01f);
            // An online AI tank also carries a TankPlayerOnline shadow component. The shadow gets
            // its own data manager and max HP, so either component can drive the tank.
            if (tb is TankAIOnline)
            {
                TankPlayerOnline ol = tb.gameObject.GetComponent<TankPlayerOnline>();
                ol.dataManager = new Battle_TankDataManager((uint)basic.tankID, (uint)basic.BodyID, (uint)basic.EngineID, (uint)basic.GunID, (uint)basic.RadioID, (uint)basic.TrackID, (uint)basic.TurretID, tb);
                ol.dataManager.UpdateRuntimeData(TankAttrEnum.TANK_PRO_Hp, (long)basic.CurHp);
                ol.maxHP = Mathf.CeilToInt(s.Hp * 0.01f);
            }

        // m is the tank's own data manager, so these pro stats are not written to the shadow's
        // manager.
        if (pro != null)
        {
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_ForwardSpeed, (long)pro.ForwardSpeed);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_BackSpeed, (long)pro.BackSpeed);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_LoadBulletSpeed, (long)pro.LoadBulletSpeed);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_LoadBulletNum, (long)pro.LoadBulletNum);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_LoadBulletCD, (long)pro.LoadBulletCD);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_View, (long)pro.View);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_TurretRotateSpeed, (long)pro.TurretRotateSpeed);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_WheelSpeed, (long)pro.WheelSpeed);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_TurretUpAngel, (long)pro.TurretUpAngel);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_TurretDownAngel, (long)pro.TurretDownAngel);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_OneHundredAccuracy, (long)pro.OneHundredAccuracy);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_ClimbingAngle, (long)pro.ClimbingAngle);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_AimTime, (long)pro.AimTime);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_StartSpeed, (long)pro.StartSpeed);
            m.UpdateRuntimeData(TankAttrEnum.TANK_PRO_POWER, (long)pro.Power);
        }

        SceneObjectList.AddObject(tb);
    }

    public float GetSkillEffect(byte id)
    {
        if (skillInfs.ContainsKey(id))
        {
            // Skill exp is read as a percentage, so 25 returns 0.25. An unknown id returns 0.
            return skillInfs[id].exp * 0.01f;
        }

        return 0f;
    }

    public Table.TankEquip GetEquip(int id)
    {
        // This reads pro, so it needs a player built with a pro record. It returns null when the
        // id is not in the equip list.
        if (pro.equip.Count > 0 && pro.equip.Contains(id))
        {
            return TankEquip.Get((uint)id);
        }

        return null;
    }

    public string group
    {
        get { return basic.group.ToString(); }
    }

    public int groupID
    {
        get { return basic.group; }
    }

    public uint id
    {
        get { return (uint)basic.userid; }
    }

    public string playername
    {
        get	{ return basic.name.ToString(); }
    }

    public uint tankID
    {
        get { return (uint)basic.tankID; }
    }
}
