/*
 * Static state and handlers for joining a battle server. Init parses a host:port string, opens the
 * battle socket and installs the Proto response delegates. Once the battle socket reports a
 * connection, a battle field info request is sent with the instance ID and the client timestamp.
 * OnBattleFieldInfoRsp handles the reply: it syncs the server clock offset, stores the battle
 * info, picks out the local player's room entry, module cooldown table and pilot table, and then
 * starts loading the level. Trust-AI replies are stored, and during battle they either hand the
 * listed players' tanks to AI or release AI tanks that are still delegated; Destroy clears both
 * stored replies and removes the delegates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message;
using Struct;
using Table;


public class BattleServerInfoHandle
{
    /// <summary>
    /// The local player's entry from the last battle field info reply; it keeps its previous value
    /// if the reply does not list the local user ID.
    /// </summary>
    public static Struct.BattleRoomPlayerInfo self;
    public static string serverIp;
    public static int serverPort;
    /// <summary>
    /// Set by Init only when the address string splits into exactly two parts; the instanceID
    /// property reads it as unsigned when the field info request is built.
    /// </summary>
    public static int _instanceID;
    public static BattleFieldInfoRsp battleInfos;
    public static BattleTrustAIRsp aiThrustInfos;
    public static uint instanceID { get { return (uint)_instanceID; } }

    /// <summary>
    /// Filled from the local player's entry in the field info reply and keyed by pilot id; it is
    /// cleared before refilling, so a repeated reply replaces the entries rather than merging them,
    /// and Add throws if one reply lists the same id twice.
    /// </summary>
    public static Dictionary<int, TankPilot> pilotModules = new Dictionary<int, TankPilot>();
    /// <summary>
    /// Keyed by module id and rebuilt the same way as pilotModules on each field info reply.
    /// </summary>
    public static Dictionary<int, TankModule> tankModules = new Dictionary<int, TankModule>();

    /// <summary>
    /// Pairs a module description with a cooldown value that starts at the module's interval.
    /// </summary>
    public class TankModule
    {
        public Struct.TankModule info;
        public float currentCD;
    }

    /// <summary>
    /// Linear search of otherPlayerInfos for a matching user ID; returns an empty string when
    /// nothing matches. battleInfos must already have been set by OnBattleFieldInfoRsp.
    /// </summary>
    public static string GetPlayerName(uint uid)
    {
        string str = string.Empty;
        foreach (var item in battleInfos.otherPlayerInfos)
        {
            if (item.userid == uid)
            {
                str = item.name.ToString();
                break;
            }
        }

        return str;
    }

    #region 玩家战斗信息

    /// <summary>
    /// Orders room players by their tank table entries: higher level first, then higher type within
    /// the same level, and 0 when both are equal. For example, levels 5 and 3 give -1, so the level
    /// 5 tank sorts ahead.
    /// </summary>
    public class PlayerInfoCompare : IComparer<BattleRoomPlayerInfo>
    {
        public int Compare(BattleRoomPlayerInfo a, BattleRoomPlayerInfo b)
        {
            Tank tank_a = Tank.Get((uint)a.tankID);
            Tank tank_b = Tank.Get((uint)b.tankID);

            if (tank_a.Level > tank_b.Level)
                return -1;

            if (tank_a.Level < tank_b.Level)
                return 1;

            if (tank_a.Type > tank_b.Type)
                return -1;

            if (tank_a.Type < tank_b.Type)
                return 1;
            return 0;
        }
    }
    #endregion

    public static uint GetBattleID()
    {
        return (uint)battleInfos.battleID;
    }

    /// <summary>
    /// Assigns the handlers rather than adding them, so any other delegate set on these Proto slots
    /// is replaced; UnReg resets the slots to null.
    /// </summary>
    protected static void Reg()
    {
        Proto.delegate_BattleFieldInfoRsp = OnBattleFieldInfoRsp;
        Proto.delegate_BattleTrustAIRsp = OnTrustAI;
    }

    protected static void UnReg()
    {
        Proto.delegate_BattleFieldInfoRsp = null;
        Proto.delegate_BattleTrustAIRsp = null;
    }

    public static void Destroy()
    {
        battleInfos = null;
        aiThrustInfos = null;
        UnReg();
    }

    /// <summary>
    /// The reply is stored even outside battle, but it only takes effect while the level is in the
    /// battling state. A non-empty info list names user IDs whose tanks are delegated to AI; an
    /// empty list cancels delegation on every AI tank that is currently delegated.
    /// </summary>
    public static void OnTrustAI(BattleTrustAIRsp p)
    {
        aiThrustInfos = p;

        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling)
        {
            if (p.info.Count > 0)
            {
                for (int i = 0; i < p.info.Count; ++i)
                {
                    int uid = p.info[i];

                    TankBase trustTank = BattlePlayerManager.GetPlayer((uint)uid).playerTank;
                    TankAIOnline.Delegate(trustTank as TankAIOnline);
                }
            }
            else
            {
                foreach (var entry in BattlePlayerManager.players)
                {
                    TankBase status = entry.Value.playerTank;

                    if (status.isAI == true)
                    {
                        TankAIOnline aiTank = status as TankAIOnline;

                        if (aiTank.delegated)
                        {
                            TankAIOnline.CancelDelegate(aiTank);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the timestamp offset is applied and battleInfos is stored before LoadLevel,
    /// which reads battleInfos.battleID and otherPlayerInfos.
    /// </summary>
    public static void OnBattleFieldInfoRsp(BattleFieldInfoRsp p)
    {
        SysEnv.SetServerTimestampOffset((ulong)p.timestamp);
        battleInfos = p;

        for (int i = 0; i < battleInfos.otherPlayerInfos.Count; ++i)
        {
            BattleRoomPlayerInfo info = battleInfos.otherPlayerInfos[i];

            if (info.userid == SysEnv.userID)
            {
                self = info;
                break;
            }
        }

        // Module and pilot tables come from playerInfos, a separate list from otherPlayerInfos,
        // matched on uid; if no entry matches, both dictionaries keep their previous contents.
        for (int i = 0; i < battleInfos.playerInfos.Count; ++i)
        {
            BattleRoomPlayerPro info = battleInfos.playerInfos[i];
            if (info.uid == SysEnv.userID)
            {
                tankModules.Clear();
                foreach (var m in info.module)
                {
                    TankModule tank = new TankModule();
                    // Each module starts with its full interval as the current cooldown.
                    tank.currentCD = m.interval;
                    tank.info = m;
                    tankModules.Add((int)m.id, tank);
                }

                pilotModules.Clear();
                foreach (var m in info.pilot)
                {
                    pilotModules.Add((int)m.id, m);
                }
                break;
            }
        }
        LoadLevel();
    }

    /// <summary>
    /// Clears the previous and current loaders before choosing a scene. While the first-battle
    /// guide flag is set, the scene stays "Guide" and no battlefield lookup happens; otherwise the
    /// scene comes from the battlefield's map entry, and indexing Battlefield.datas throws if
    /// battleID has no entry.
    /// </summary>
    protected static void LoadLevel()
    {
        ALoader.prev = null;
        ALoader.current = null;
        string cur = "Guide";

        if (!SysEnv.firstBattleGuide)
        {
            Battlefield pve = Battlefield.datas[(uint)battleInfos.battleID];
            uint mapid = pve.MapID;
            BattleLoading.Instance.BindBattle(pve);
            cur = Map.Get(mapid).Scenes;
        }

        BattleLoading.Instance.BindPlayers(battleInfos.otherPlayerInfos);
        BattleLoading.SetLoad(cur);
    }

    /// <summary>
    /// Expects str as host:port. With anything other than exactly two colon-separated parts, only
    /// the delegates get registered: no socket is opened and _instanceID is unchanged. int.Parse
    /// throws on a non-numeric port.
    /// </summary>
    public static void Init(string str, int id)
    {
        Reg();
        string[] infos = str.Split(':');

        if (infos.Length == 2)
        {
            SocketFactory.CreateBattleSocket(infos[0], int.Parse(infos[1]));
            // OnConnectBattleServer compares the socket name, so connection callbacks for other
            // sockets do not trigger the request.
            Dispatcher.Instance.onConnected = OnConnectBattleServer;
            _instanceID = id;
        }
    }

    protected static void SendBattleFieldInfoReq()
    {
        BattleFieldInfoReq p = new BattleFieldInfoReq();
        p.instanceID = (int)instanceID;
        p.timestamp = (long)Common.GetClientTimetamp();
        Common.SendNewProto(p, true);
    }

    protected static void OnConnectBattleServer(string socketName)
    {
        if (socketName == SocketFactory.BATTLE_SOCKET_NAME)
        {
            SendBattleFieldInfoReq();
            SysEnv.networked = true;
        }
    }
}
