/*
 * Keeps the client's crew skill state and turns learned skills into battle effects. Init must run
 * first: it loads per-level experience costs from config, registers the network handlers and seeds
 * an empty CrewSkill for every table skill. The list response fills those entries. The change
 * response records which skill each light, medium and heavy slot is training, and both responses
 * fire events the UI listens to. Quick training splits the requested elite experience across elite
 * tanks greedily, once to name the tanks in the request and again to deduct their shares on reply.
 */
#region


using System;
using System.Collections.Generic;
using Message;
using DortaLix;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class CrewSkillManager
{
    /// <summary>
    /// Range in world units used by both the EncourageTeammates and the SameZone checks in
    /// ProcessSkill.
    /// </summary>
    private const float ENCOURAGE_TEAMMATES_RADIUS = 50f;

    /// <summary>
    /// Experience needed per skill level, filled by Init; index i holds the cost of level i + 1.
    /// </summary>
    public static List<int> skillLevelExp = new List<int>();
    /// <summary>
    /// Skill state keyed by the table ID cast to byte; Init creates an entry for every table skill,
    /// so lookups succeed before the server list arrives.
    /// </summary>
    public static Dictionary<byte, CrewSkill> skills = new Dictionary<byte, CrewSkill>();
    /// <summary>
    /// Per drive type skill lists, loaded from the table on first access through the properties
    /// below and cached after that.
    /// </summary>
    private static List<Table.PilotSkill> _ltSkills;
    private static List<Table.PilotSkill> _mtSkills;
    private static List<Table.PilotSkill> _htSkills;

    public static List<Table.PilotSkill> ltSkills
    {
        get
        {
            if (_ltSkills == null)
            {
                _ltSkills = Table.PilotSkill.GetSkillsByType((int) DriveType.LD_T);
            }
            return _ltSkills;
        }
    }

    public static List<Table.PilotSkill> mtSkills
    {
        get
        {
            if (_mtSkills == null)
            {
                _mtSkills = Table.PilotSkill.GetSkillsByType((int) DriveType.MD_T);
            }
            return _mtSkills;
        }
    }

    public static List<Table.PilotSkill> htSkills
    {
        get
        {
            if (_htSkills == null)
            {
                _htSkills = Table.PilotSkill.GetSkillsByType((int) DriveType.HD_T);
            }
            return _htSkills;
        }
    }

    /// <summary>
    /// Zero-pads the id to at least four digits, e.g. 7 becomes "0007" while 12345 stays "12345".
    /// </summary>
    public static string GetSkillIconName(uint id)
    {
        return string.Format("{0:D4}", id);
    }

    /// <summary>
    /// True when the id matches the skill in training in any of the three drive type slots.
    /// </summary>
    public static bool IsTraining(byte id)
    {
        if (id == DataWrapper.Player.instance.baseInfo.lightSkill ||
            id == DataWrapper.Player.instance.baseInfo.middleSkill ||
            id == DataWrapper.Player.instance.baseInfo.heavySkill
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the skill training in the slot for the given drive type, or 0 for any other type
    /// value.
    /// </summary>
    public static int GetTrainingSkill(int type)
    {
        int id = 0;

        switch (type)
        {
            case (int) DriveType.LD_T:
                id = DataWrapper.Player.instance.baseInfo.lightSkill;
                break;
            case (int) DriveType.MD_T:
                id = DataWrapper.Player.instance.baseInfo.middleSkill;
                break;
            case (int) DriveType.HD_T:
                id = DataWrapper.Player.instance.baseInfo.heavySkill;
                break;
        }
        return id;
    }

    #region Network

    public static void Init()
    {
        skillLevelExp.Clear();
        // Lua tables are 1-based and hold numbers as double, hence the loop from 1 and the
        // double-to-int cast.
        LuaInterface.LuaTable table = SystemConfig.Instance.GetLuaTable("PILOT_SKILL_LEVEL_EXP");

        for (int i = 1; i <= table.Count; i++)
        {
            skillLevelExp.Add((int)(double)table[i]);
        }

        // The list handler is combined with +=, so calling Init again adds it a second time, while
        // the other two handlers are replaced by assignment.
        Proto.delegate_PilotSkillListRsp += OnSkillList;
        Proto.delegate_PilotSkillChangeReqRsp = OnSkillChange;
        Proto.delegate_PilotSkillQuickTrainReqRsp = OnQuickTrain;

        // Add throws on a duplicate key, so table IDs must stay distinct after the byte cast.
        skills.Clear();
        foreach(var item in Table.PilotSkill.datas.Values)
        {
            var skill = new CrewSkill(null);
            skills.Add((byte)item.ID, skill);
        }
    }

    private static void OnQuickTrain(PilotSkillQuickTrainReqRsp p)
    {
        // Repeats the greedy split that SendQuickTrainReq used, against the current DevExp values,
        // and deducts each share; this matches the tanks sent only if the elite tank list has not
        // changed in between.
        var tankInfo = GetEliteExpFromTank(p.exp);
        for (int i = 0; i < tankInfo.Count; i++)
        {
            var t = tankInfo[i];
            DataWrapper.Player.instance.FindTank(t.tankID).detail.DevExp -= t.costEliteExp;
        }
        // Closes the loading indicator shown by SendQuickTrainReq.
        Common.HideLoading();
    }

    private static void OnSkillChange(PilotSkillChangeReqRsp p)
    {
        var tableskill = Table.PilotSkill.Get(p.id);
        // The skill's table type picks which slot now holds it; any other type updates no slot but
        // still fires the event.
        switch (tableskill.Type)
        {
            case (int)DriveType.LD_T:
                DataWrapper.Player.instance.baseInfo.lightSkill = p.id;
                break;
            case (int)DriveType.MD_T:
                DataWrapper.Player.instance.baseInfo.middleSkill = p.id;
                break;
            case (int)DriveType.HD_T:
                DataWrapper.Player.instance.baseInfo.heavySkill = p.id;
                break;
        }
        // Listeners unbox args[0] as byte, so the payload must stay the byte id.
        Singleton<EventManager>.Instance.FireEvent(GameEventType.CrewSkillChange, new object[] { p.id });
    }

    private static void OnSkillList(PilotSkillListRsp p)
    {
        for (int i = 0; i < p.list.Count; i++)
        {
            UpdateSkill(p.list[i]);
        }
        // One update event for the whole batch, with no arguments.
        Singleton<EventManager>.Instance.FireEvent(GameEventType.CrewSkillUpdate, new object[0]);
    }

    private static void UpdateSkill(Struct.PilotSkillInfo skill)
    {
        // Existing entries are refreshed in place, so references already handed out through
        // GetSkill see the new data.
        if (skills.ContainsKey(skill.id))
        {
            skills[skill.id].SetData(skill);
        }
        else
        {
            skills.Add(skill.id, new CrewSkill(skill));
        }
    }

    #endregion

    #region Cmd

    /// <summary>
    /// One tank's share of a quick-train cost: the tank id and the elite experience taken from it.
    /// </summary>
    public class TankEliteExpCost
    {
        public int tankID;
        public int costEliteExp;

        public TankEliteExpCost(int t, int c)
        {
            tankID = t;
            costEliteExp = c;
        }
    }

    public static void SendTrainSkillReq(byte id)
    {
        var req = new PilotSkillChangeReqRsp();
        req.id = id;
        Common.SendNewProto(req, power_cost: false);
    }

    public static void SendQuickTrainReq(byte id, byte type, int exp)
    {
        var req = new PilotSkillQuickTrainReqRsp();
        req.exp = exp;
        req.id = id;
        req.type = type;

        // Only the tank ids are sent; the amounts are recomputed in OnQuickTrain.
        var tankInfo = GetEliteExpFromTank(exp);
        var ids = new List<int>();
        for (int i = 0; i < tankInfo.Count; i++)
        {
            ids.Add(tankInfo[i].tankID);
        }
        req.tankid = ids;

        Common.SendNewProto(req, power_cost: false);
        // Stays visible until OnQuickTrain hides it.
        Common.ShowLoading();
    }

    /// <summary>
    /// Caps the request by what coin can buy at 10 coin per point, using integer division: with
    /// 3000 coin and 500 requested the result is 300, and 25 coin buys 2.
    /// </summary>
    public static int GetEliteExpByCoin(int eliteExp)
    {
        var e = DataWrapper.Player.instance.coinNew / 10;
        return (int) Mathf.Min(eliteExp, e);
    }

    /// <summary>
    /// Caps the request by gold at 100 points per gold: with 3 gold and 500 requested the result is
    /// 300.
    /// </summary>
    public static int GetEliteExpByGold(int eliteExp)
    {
        var e = DataWrapper.Player.instance.goldNew * 100;
        return (int) Mathf.Min(eliteExp, e);
    }

    /// <summary>
    /// Walks the elite tanks in the order GetEliteTanks returns them. It takes each tank's whole
    /// DevExp until the next tank would pass eliteExp, then takes only the remainder from that
    /// tank. For tanks holding 300, 400 and 500 and a request of 600, the first gives 300; 300 +
    /// 400 exceeds 600, so the second gives 300 and the walk stops. If the tanks hold less in total
    /// than requested, every tank gives all it has.
    /// </summary>
    public static List<TankEliteExpCost> GetEliteExpFromTank(int eliteExp)
    {
        var result = new List<TankEliteExpCost>();
        var eliteTanks = DataWrapper.Player.instance.GetEliteTanks();
        var curExp = 0;

        for (int i = 0; i < eliteTanks.Count; i++)
        {
            var t = eliteTanks[i];
            // An exact hit goes to the else branch, so the following tank, if its DevExp is
            // positive, is still listed with a cost of 0.
            if (curExp + t.detail.DevExp > eliteExp)
            {
                var last = eliteExp - curExp;
                result.Add(new TankEliteExpCost(t.id, last));
                break;
            }
            else
            {
                curExp += t.detail.DevExp;
                result.Add(new TankEliteExpCost(t.id, t.detail.DevExp));
            }
        }

        return result;
    }

    #endregion

    /// <summary>
    /// Returns null for an id with no entry.
    /// </summary>
    public static CrewSkill GetSkill(byte i)
    {
        if (skills.ContainsKey(i))
        {
            return skills[i];
        }
        return null;
    }

    /// <summary>
    /// Adjusts value in place for one skill effect of a living player tank. The strength comes from
    /// BattlePlayer.self, and a strength of 0 leaves value unchanged.
    /// </summary>
    public static void ProcessSkill(TankBase self, byte idx, ref float value)
    {
        if (!self.isPlayer || !self.IsAlive())
            return;

        var chance = BattlePlayer.self.GetSkillEffect(idx);
        if (chance == 0)
            return;

        // Candidate tanks for the proximity checks come only from this view list.
        var players = TankPlayer.instance.view.finalLightList;

        switch (idx)
        {
            // Acts only when value is at least 2; with probability chance it drops to 1 and the
            // battle UI shows the skill.
            case (byte) SkillEffect.PrepareShooting:
                if (value < 2)
                    return;
                var r = UnityEngine.Random.Range(0, 1f);
                if (r < chance)
                {
                    Util.LogWarning("仓促射击");
                    UIBattle.instance.AddSkill((uint) idx);
                    value = 1;
                }
                break;
            case (byte) SkillEffect.EncourageTeammates:
                // Adding 1 turns the fraction into a multiplier, e.g. 0.1 becomes 1.1, so a value
                // of 10 becomes 11.
                chance++;
                var count = 0;
                for (int i = 0; i < players.Count; i++)
                {
                    var p = players[i].playerTank;
                    if (p.IsAlive() && !ReferenceEquals(p, self) && p.GetGroup() == self.GetGroup() && Vector3.Distance(p.transform.position, self.transform.position) < ENCOURAGE_TEAMMATES_RADIUS)
                    {
                        count++;
                        // The boost applies once, when a second living teammate other than self is
                        // found within the radius; one teammate is not enough.
                        if (count == 2)
                        {
                            value = value * chance;
                            UIBattle.instance.AddSkill((uint) idx);
                            break;
                        }
                       
                    }
                }
                break;
            // These effects reduce value by the fraction without showing an icon, e.g. chance 0.2
            // turns 100 into 80.
            case (byte)SkillEffect.TarAeration:
            case (byte)SkillEffect.AllInThrottle:
            case (byte)SkillEffect.Camouflage:
            case (byte)SkillEffect.DragOnGround:
                value = value * (1 - chance);
                break;
            // Same reduction as above, but also shown in the battle UI.
            case (byte)SkillEffect.Stable:
                value = value * (1 - chance);
                UIBattle.instance.AddSkill((uint)idx);
                break;
            // A single living tank of another group within the radius is enough to multiply value
            // by 1 + chance.
            case (byte)SkillEffect.SameZone:
                chance++;
                count = 0;
                for (int i = 0; i < players.Count; i++)
                {
                    var p = players[i].playerTank;
                    if (p.IsAlive() && p.GetGroup() != self.GetGroup() && Vector3.Distance(p.transform.position, self.transform.position) < ENCOURAGE_TEAMMATES_RADIUS)
                    {
                        value = value * chance;
                        UIBattle.instance.AddSkill((uint)idx);
                        break;
                    }
                }
                break;
        }
    }
}
