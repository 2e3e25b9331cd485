using System;
using System.Collections.Generic;
using DortaLix;
using Message;
using UnityEngine;

/// <summary>
/// The crew of each owned tank and its proficiency: the tank's pilotExp over the PilotExp that the
/// tank's research tree entry asks. Training buys proficiency up to 75% (coin) or 100% (gold) at the
/// cost given per tank level. Costs and the stat effects of a crew below 75% and below 100% come
/// from Config/Parameters: PILOT_PROFICIENCY_COST (by tank level, each {coin=, gold=}),
/// PILOT_PROFICIENCY_50_EFFECT and PILOT_PROFICIENCY_75_EFFECT (fractions added to the stats).
/// </summary>
public class CrewManager
{
    public class Crew
    {
        public readonly int tankId;

        public Crew(int tankId)
        {
            this.tankId = tankId;
        }

        /// <summary>
        /// 0 to 1; a tank that no tree entry asks crew experience for counts as fully trained, one
        /// the player does not own as untrained.
        /// </summary>
        public float GetProficencyPercent()
        {
            DataWrapper.PlayerTank tank = DataWrapper.Player.instance.FindTank(tankId);
            if (tank == null)
            {
                return 0f;
            }
            uint need = NeedExp(tankId);
            if (need == 0)
            {
                return 1f;
            }
            return Mathf.Clamp01(tank.detail.pilotExp / (float)need);
        }
    }

    public class CrewProCost
    {
        public uint coin;
        public uint gold;
    }

    public static Dictionary<int, Crew> crews = new Dictionary<int, Crew>();
    public static Dictionary<int, CrewProCost> crewProCosts = new Dictionary<int, CrewProCost>();
    public static float pro50Effect;
    public static float pro75Effect;

    /// <summary>
    /// Reads the costs and effects, and listens for the training replies.
    /// </summary>
    public static void Init()
    {
        crews.Clear();
        crewProCosts.Clear();
        LuaInterface.LuaTable costs = SystemConfig.Instance.GetLuaTableFromKey("PILOT_PROFICIENCY_COST");
        if (costs == null)
        {
            Debug.LogError("Config/Parameters has no PILOT_PROFICIENCY_COST");
        }
        else
        {
            for (int level = 1; level <= costs.Count; level++)
            {
                LuaInterface.LuaTable cost = costs[level] as LuaInterface.LuaTable;
                if (cost == null)
                {
                    continue;
                }
                CrewProCost c = new CrewProCost();
                c.coin = (uint)Number(cost["coin"], "PILOT_PROFICIENCY_COST[" + level + "].coin");
                c.gold = (uint)Number(cost["gold"], "PILOT_PROFICIENCY_COST[" + level + "].gold");
                crewProCosts[level] = c;
            }
        }
        pro50Effect = (float)Number(SystemConfig.Instance["PILOT_PROFICIENCY_50_EFFECT"], "PILOT_PROFICIENCY_50_EFFECT");
        pro75Effect = (float)Number(SystemConfig.Instance["PILOT_PROFICIENCY_75_EFFECT"], "PILOT_PROFICIENCY_75_EFFECT");
        Proto.delegate_TankBuyPilotExpReqRsp -= OnSpeedUp;
        Proto.delegate_TankBuyPilotExpReqRsp += OnSpeedUp;
    }

    /// <summary>
    /// Called for each tank the player gets.
    /// </summary>
    public static void AddCrew(int tankId)
    {
        if (!crews.ContainsKey(tankId))
        {
            crews.Add(tankId, new Crew(tankId));
        }
    }

    /// <summary>
    /// The tank's crew, or null for a tank the player never had.
    /// </summary>
    public static Crew GetCrew(int tankId)
    {
        Crew crew;
        crews.TryGetValue(tankId, out crew);
        return crew;
    }

    /// <summary>
    /// Buys training for the tank's crew: type 2 pays coin for 75%, type 1 pays gold for 100%.
    /// </summary>
    public static void SendSpeedUp(int tankId, byte type)
    {
        TankBuyPilotExpReqRsp req = new TankBuyPilotExpReqRsp();
        req.tankid = tankId;
        req.type = type;
        Common.ShowLoading(10f);
        Common.SendNewProto(req);
    }

    /// <summary>
    /// The training was bought: the crew has at least the bought share of its experience.
    /// </summary>
    static void OnSpeedUp(TankBuyPilotExpReqRsp p)
    {
        Common.HideLoading();
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.FindTank(p.tankid);
        if (tank == null)
        {
            return;
        }
        int exp = Mathf.CeilToInt(NeedExp(p.tankid) * (p.type == 1 ? 1f : 0.75f));
        if (tank.detail.pilotExp < exp)
        {
            tank.detail.pilotExp = exp;
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.TankInfoUpdateRsp, tank);
    }

    static uint NeedExp(int tankId)
    {
        Table.TankTree tree = Table.TankTree.FindTreeByTank((uint)tankId);
        return tree == null ? 0 : tree.PilotExp;
    }

    /// <summary>
    /// A number of the config; a missing one is reported and counts as 0.
    /// </summary>
    static double Number(object value, string name)
    {
        if (value == null)
        {
            Debug.LogError("Config/Parameters has no " + name);
            return 0;
        }
        return Convert.ToDouble(value);
    }
}
