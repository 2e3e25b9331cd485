/*
 * Network side of the lobby room. OnRegister subscribes handlers to Proto responses for room
 * updates, matching and room info, and OnUnRegister removes the same set. Room update responses
 * are not applied here; they are forwarded as EventManager events, which RoomModel and RoomView
 * listen to. RoomInit rebuilds RoomModel from a full room snapshot and opens the pvp room scenario
 * one frame later; if the game is not yet running, the whole step waits until the main scenario
 * finishes loading. The Send methods build request packets carrying the current room ID, most of
 * them gated by CanSend, and OnBattleServerInfo tears down the room model before connecting to the
 * battle server.
 */
using UnityEngine;
using DortaLix;
using Message;
using Struct;


public class RoomHandle : NetInterface
{
    /// <summary>
    /// Set to true by NewRoom after the create request is sent; nothing in this class resets it.
    /// </summary>
    public static bool create = false;

    public static void OnRecvTimestamp(int errorCode, ulong diff)
    {
        SysEnv.SetServerTimestampOffset(diff);
    }

    public static void NewRoom(int type)
    {
        CreateRoomReq p = new CreateRoomReq();
        p.type = type;
        Common.SendNewProto(p, true);
        create = true;
    }

    #region 更新房间,玩家同步,玩家退出.
    /// <summary>
    /// Passes the room info on as the event's first argument; RoomModel casts args[0] back to
    /// RoomInfo.
    /// </summary>
    void OnRoomUpdate(RoomUpdateRoomInfoRsp data)
    {
        Singleton<EventManager>.Instance.FireEvent(GameEventType.Room_InfoUpdate, data.info);
    }

    void OnPlayerUpdate(RoomUpdatePlayerRsp data)
    {
        Singleton<EventManager>.Instance.FireEvent(GameEventType.Room_PlayerUpdate, data.playerInfo);
    }

    /// <summary>
    /// The whole response is forwarded rather than just the player ID, because listeners read
    /// playerid from it.
    /// </summary>
    void OnPlayerExit(RoomRemovePlayerRsp data)
    {
        Singleton<EventManager>.Instance.FireEvent(GameEventType.Room_RemovePlayer, data);
    }
    #endregion

    #region 注册.
    /// <summary>
    /// Uses +=, so calling it twice without OnUnRegister in between would run every handler twice
    /// per response.
    /// </summary>
    public void OnRegister()
    {
        Proto.delegate_RoomRemovePlayerRsp += OnPlayerExit;
        Proto.delegate_RoomUpdatePlayerRsp += OnPlayerUpdate;
        Proto.delegate_RoomUpdateRoomInfoRsp += OnRoomUpdate;

        Proto.delegate_MatchingInfoRsp += OnRecvMatchingInfo;
        Proto.delegate_MatchingTankRsp += OnRecvMatchingTank;
        Proto.delegate_MatchingStopRsp += OnRecvStopMatching;

        Proto.delegate_RoomInfoRsp += RoomInit;
    }

    /// <summary>
    /// Returns to the pvp room when a RoomModel exists with room info; otherwise goes back to the
    /// previous scenario.
    /// </summary>
    protected static void OnRecvStopMatching(MatchingStopRsp p)
    {
        if (RoomModel.RoomHandle.InRoom())
        {
            SystemLoader.LoadScenerio(EScenario.pvp_room);
        }
        else
            SystemLoader.LoadPrevScenerio();
    }

    protected static void OnRecvMatchingInfo(MatchingInfoRsp p)
    {
        SystemLoader.LoadScenerio(EScenario.matching, new Parameters(p));
    }

    /// <summary>
    /// Destroy drops the old singleton along with its event registrations; the Instance access that
    /// follows creates a fresh RoomModel, which registers its events again. Players are keyed by
    /// uid, so a duplicate uid in the snapshot makes Add throw.
    /// </summary>
    public static void RoomInit(RoomInfoRsp p)
    {
        Debug.Log("On Room init  " + SysEnv.isGameRun);

        if (SysEnv.isGameRun == true)
        {
            RoomModel.Destroy();
            RoomModel.Instance.players.Clear();
            RoomModel.Instance.roomInfo = p.info;

            for (int i = 0; i < p.players.Count; ++i)
            {
                RoomPlayerInfo info = p.players[i];
                RoomModel.Instance.players.Add((uint)info.uid, info);
            }
            // The scenario load is delayed by one frame through the timer.
            Singleton<DortaLix.Timer>.Instance.Run(new ActionDelayFrame(1, () =>
                 {
                     SystemLoader.LoadScenerio(EScenario.pvp_room);
                 }));
        }
        else
        {
            // While the game is not running, the same rebuild is queued to run when the main
            // scenario finishes loading, so it uses the snapshot p captured here.
            ALoader.SetOnFinish(EScenario.main, ()=>
            {
                RoomModel.Destroy();
                RoomModel.Instance.players.Clear();
                RoomModel.Instance.roomInfo = p.info;

                for (int i = 0; i < p.players.Count; ++i)
                {
                    RoomPlayerInfo info = p.players[i];
                    RoomModel.Instance.players.Add((uint)info.uid, info);
                }
                Singleton<DortaLix.Timer>.Instance.Run(new ActionDelayFrame(1, () =>
                     {
                         SystemLoader.LoadScenerio(EScenario.pvp_room);
                     }));
            });
        }
       
    }

    /// <summary>
    /// The room model is destroyed before the battle connection starts. The ip text is handed to
    /// BattleServerInfoHandle.Init, which splits it as host:port.
    /// </summary>
    public static void OnBattleServerInfo(RoomConnBattleInfoRsp p)
    {
        Common.HideLoading();

        RoomModel.Destroy();
        SysEnv.instanceID = p.instanceID;
        SysEnv.battleServerIP = p.ip.ToString();
        BattleServerInfoHandle.Init(p.ip.ToString(), p.instanceID);
    }

    /// <summary>
    /// Does nothing when the match info UI instance does not exist.
    /// </summary>
    public void OnRecvMatchingTank(MatchingTankRsp p)
    {
        if (UIMatchInfoHandle.instance != null)
        {
            UIMatchInfoHandle.instance.BindData(p.tankInfo);
        }
    }

    public void OnUnRegister()
    {
        Proto.delegate_RoomRemovePlayerRsp -= OnPlayerExit;
        Proto.delegate_RoomUpdatePlayerRsp -= OnPlayerUpdate;
        Proto.delegate_RoomUpdateRoomInfoRsp -= OnRoomUpdate;

        Proto.delegate_MatchingInfoRsp -= OnRecvMatchingInfo;
        Proto.delegate_MatchingTankRsp -= OnRecvMatchingTank;
        Proto.delegate_MatchingStopRsp -= OnRecvStopMatching;

        Proto.delegate_RoomInfoRsp -= RoomInit;
    }
    #endregion

    #region 不同的房间.
    public static void SendChangePosReq(int idx)
    {
        if (CanSend() == false) return;

        RoomChangeIndexReq p = new RoomChangeIndexReq();
        p.index = idx;
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }

    public static void SendAddAI()
    {
        if (CanSend() == false) return;

        RoomAddAIReq p = new RoomAddAIReq();
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }

    /// <summary>
    /// Returns early when there is no model or no room info, so roomid is only read from an
    /// existing RoomInfo. The quit button also calls this with the local user's ID to leave or
    /// dismiss the room.
    /// </summary>
    public static void SendKickPlayer(int uid)
    {
        if (RoomModel.Instance == null) return;
        if (RoomModel.Instance.roomInfo == null) return;

        if (CanSend() == false) return;

        RoomRemovePlayerReq p = new RoomRemovePlayerReq();
        p.playerid = uid;
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }

    /// <summary>
    /// Skips the request when the chosen battle ID equals the room's current one.
    /// </summary>
    public static void SendChangeMap(int id)
    {
        if (CanSend() == false) return;
        if (id == RoomModel.Instance.roomInfo.battleid) return;

        RoomChangeMapReq p = new RoomChangeMapReq();
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        p.battleid = id;
        Common.SendNewProto(p, true);
    }

    public static void SendReady()
    {
        if (CanSend() == false) return;

        RoomReadyReq p = new RoomReadyReq();
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }

    public static void SendBeginBattle()
    {
        if (CanSend() == false) return;

        RoomStartReq p = new RoomStartReq();
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }

    /// <summary>
    /// Sends the same RoomStartReq as SendBeginBattle.
    /// </summary>
    public static void SendBeginMatch()
    {
        if (CanSend() == false) return;

        RoomStartReq p = new RoomStartReq();
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }

    public static void SendJoin(LogicRoomInfo data)
    {
        if (CanSend() == false) return;

        JoinRoomReq p = new JoinRoomReq();
        p.roomInfo = data;
        Common.SendNewProto(p, true);
    }

    /// <summary>
    /// Allows sending when there is no room info or the room state is 0; any other state blocks
    /// room requests. Reading RoomModel.Instance here creates the model if none exists, and the new
    /// model registers its event handlers.
    /// </summary>
    public static bool CanSend()
    {
        if (RoomModel.Instance.roomInfo == null)
            return true;

        if (RoomModel.Instance.roomInfo.state == 0)
            return true;
        return false;
    }
    #endregion

    /// <summary>
    /// Sent without the CanSend check; the content string is converted to RakString for the packet.
    /// </summary>
    public static void SendRoomChat(string content)
    {
        ChatRoomReq p = new ChatRoomReq();
        p.content = (RakNet.RakString)content;
        p.roomid = RoomModel.Instance.roomInfo.roomid;
        Common.SendNewProto(p, true);
    }
}
