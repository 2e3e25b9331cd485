/*
 * Client-side state of the current lobby room, kept in a lazily created singleton that holds the
 * RoomInfo, a player table keyed by user ID, and the helper objects made for the room UI. The
 * constructor registers OnRoomEvent for room info, player update and player removal events, which
 * RoomHandle raises from network responses. Destroy unregisters them, clears the data and drops
 * the instance, so the next Instance access starts fresh. OnUICreated needs roomInfo to be set
 * already, since it reads the room type to build the RoomHandle helper and to attach the matching
 * view component. The query methods answer host, ready and membership questions for the local user
 * from the player table.
 */
using UnityEngine;
using System.Collections.Generic;
using Struct;
using DortaLix;

public class RoomModel 
{
    /// <summary>
    /// Nested helper holding the room type plus cached server fields; it reads room and player data
    /// through the outer singleton rather than its own fields.
    /// </summary>
    public class RoomHandle
    {
        public RoomType roomType;
        public ushort svrID_Cache;
        public uint tokenID_Cache;
        public RakNet.RakString ip_Cache;

        public RoomHandle(RoomType mode)
        {
            roomType = mode;
        }

        /// <summary>
        /// Checks the private instance field rather than Instance, so it never creates a RoomModel;
        /// returns true only when a model exists and has room info.
        /// </summary>
        public static bool InRoom()
        {
            if (instance == null)
                return false;

            if (instance.roomInfo != null)
                return true;

            return false;
        }

        /// <summary>
        /// Counts the host as ready regardless of its ready flag; every other player needs ready
        /// set. With a host, a ready player A and a not-ready player B, the count is 2 of 3, so the
        /// result is false. An empty table gives 0 == 0, which is true.
        /// </summary>
        public bool AllReady()
        {
            int _ready = 0;
            foreach (var v in Instance.players.Values)
            {                
                if(v.host == true)
                {
                    _ready++;                    
                }
                else if (v.ready == true)
                {
                    _ready++;
                }
            }

            if (_ready == Instance.players.Count)
                return true;

            return false;
        }

        /// <summary>
        /// 是否两边都有人
        /// </summary>
        /// <returns></returns>
        public bool AllTeamHasPlayer()
        {
            // Any room that is not a training room passes. Teams are split by seat index parity,
            // even on one side and odd on the other; for example, players at indexes 0 and 2 alone
            // leave the odd side empty and return false. playerHandle must already have been
            // created by OnUICreated.
            if (Instance.IsPVPPractice() == false)
                return true;

            List<RoomPlayerInfo> infos = Instance.playerHandle.GetPlayerInfos();
            bool t1 = false;
            bool t2 = false;
            for (int i = 0; i < infos.Count; ++i)
            {
                if (infos[i].index % 2 == 0)
                {
                    t1 = true;
                }
                else
                {
                    t2 = true;
                }
            }

            return t1 && t2;
        }
    }

    public class PlayerHandle
    {
        protected int selfGroup;

        public string GetSelfTeam()
        {
            return selfGroup.ToString();
        }

        /// <summary>
        /// Returns a new list holding the player table's values in dictionary enumeration order.
        /// </summary>
        public List<RoomPlayerInfo> GetPlayerInfos()
        {
            List<RoomPlayerInfo> players = new List<RoomPlayerInfo>();
            foreach (var v in Instance.players.Values)
            {
                players.Add(v);
            }
            return players;
        }

        public RoomPlayerInfo GetSelf()
        {
            return GetPlayer(SysEnv.userID);
        }

        /// <summary>
        /// Returns null for an unknown ID instead of throwing.
        /// </summary>
        public RoomPlayerInfo GetPlayer(uint id)
        {
            if(Instance.players.ContainsKey(id))
            return Instance.players[id];

            return null;
        }
    }

    private static RoomModel instance;
	public RoomInfo roomInfo;
    public Dictionary<uint, RoomPlayerInfo> players = new Dictionary<uint, RoomPlayerInfo>();
    public RoomHandle roomSettingHandle;
    public PlayerHandle playerHandle;
    /// <summary>
    /// Room state from the previous info update, compared on the next Room_InfoUpdate.
    /// </summary>
    protected uint lastRoomState = 0;
    public RoomView uiHandle;
    public RoomModel()
    {
        RegEvents();
    }

    /// <summary>
    /// Lazily creates the model; the constructor registers event handlers, so each new instance
    /// adds its own registrations.
    /// </summary>
    public static RoomModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoomModel();
            }
            return instance;
        }
    }

    /// <summary>
    /// Acts only when an instance exists, and clears room chats along with the data. Afterwards
    /// InRoom returns false and the next Instance access builds a new model.
    /// </summary>
    public static void Destroy()
    {
    	if (instance != null)
    	{
    	    instance.UnRegEvents();
            instance.roomInfo = null;
            instance.players.Clear();
            FriendChatModel.ClearRoomChats();
    	    instance = null;
    	}
    }

    public bool isInRoom(uint uid)
    {
        if (players.ContainsKey(uid))
            return true;

        return false;
    }

    /// <summary>
    /// For Room_InfoUpdate, the state check runs before the new info is stored: when both the
    /// remembered state and the held roomInfo's state are 1, the previous scenario is loaded. The
    /// new info then replaces roomInfo and its state is remembered, so two consecutive updates with
    /// state 1 trigger the load on the second.
    /// </summary>
    private void OnRoomEvent(GameEventType ev, object[] args)
    {
        switch(ev)
        {
            case GameEventType.Room_InfoUpdate:
                {
                    if (lastRoomState == 1 && roomInfo.state == 1)
                    {
                        SystemLoader.LoadPrevScenerio();
                    }
                    roomInfo = (RoomInfo)args[0];
                    lastRoomState = roomInfo.state;
                }
                break;
            case GameEventType.Room_RemovePlayer:
                {
                    Message.RoomRemovePlayerRsp rsp = (Message.RoomRemovePlayerRsp)args[0];
                    uint uid = (uint)rsp.playerid;
                    if (players.ContainsKey(uid))
                    {
                        players.Remove(uid);
                    }
                    // When the removed player is the local user, room chats and room info are
                    // cleared and the main scenario is loaded; any other entries in the player
                    // table stay as they are.
                    if (uid == SysEnv.userID)
                    {
                        FriendChatModel.ClearRoomChats();
                        RoomModel.Instance.roomInfo = null;
                        SystemLoader.LoadScenerio(EScenario.main);
                    }
                }
                break;
            case GameEventType.Room_PlayerUpdate:
                {
                    RoomPlayerInfo newInfo = (RoomPlayerInfo)args[0];
                    uint uid = (uint)newInfo.uid;

                    // Upsert: replaces an existing entry for the uid or adds a new one.
                    if (players.ContainsKey(uid))
                    {
                        players[uid] = newInfo;
                    }
                    else
                    {
                        players.Add(uid, newInfo);
                    }
                }
                break;
        }
    }

    protected void RegEvents()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.Room_InfoUpdate, OnRoomEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Room_PlayerUpdate, OnRoomEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Room_RemovePlayer, OnRoomEvent);
    }

    protected void UnRegEvents()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.Room_InfoUpdate, OnRoomEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Room_PlayerUpdate, OnRoomEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Room_RemovePlayer, OnRoomEvent);
    }

    /// <summary>
    /// Reads roomInfo.type, so roomInfo must already be set. Room types other than training and
    /// match leave uiHandle unchanged. The created object is handed to the current loader, so
    /// ALoader.current must not be null.
    /// </summary>
    public void OnUICreated(RoomType mode, bool quickcame = false)
    {
        playerHandle = new PlayerHandle();
        roomSettingHandle = new RoomHandle((RoomType)roomInfo.type);

        switch ((RoomType)roomInfo.type)
        {
            case RoomType.RoomType_Training:
                {
                    GameObject obj = new GameObject("uihandler");
                    uiHandle = obj.AddComponent<PracticeRoomView>();
                    ALoader.current.AddLoads(obj);
                }
                break;
            case RoomType.RoomType_Match:
                {
                    GameObject obj = new GameObject("uihandler");
                    uiHandle = obj.AddComponent<MatchRoomView>();
                    ALoader.current.AddLoads(obj);
                }
                break;
        }
    }

    /// <summary>
    /// Reports None until OnUICreated has created the room setting helper.
    /// </summary>
    public RoomType GetRoomMode()
    {
        if (roomSettingHandle != null)
            return roomSettingHandle.roomType;

        return RoomType.RoomType_None;
    }

    public bool IsPVPPractice()
    {
        if ((RoomType)roomInfo.type == RoomType.RoomType_Training)
            return true;

        return false;
    }

    /// <summary>
    /// False when the local user is not in the table.
    /// </summary>
    public bool IsSelfHost()
    {
        if (!players.ContainsKey(SysEnv.userID)) return false;
        return players[SysEnv.userID].host;
    }

    public bool IsSelfReady()
    {
        if (!players.ContainsKey(SysEnv.userID)) return false;
        return players[SysEnv.userID].ready;
    }
    /// <summary>
    /// 只判断了准备时间.
    /// </summary>
    public bool IsAllReady()
    {
        // Unlike AllReady, the host needs its own ready flag here; an empty table yields true.
        bool allReady = true;

        foreach(var entry in players)
        {
            if (entry.Value.ready == false)
            {
                allReady = false;
                break;
            }
        }

        return allReady;
    }

    #region 坦克信息.　

    /// <summary>
    /// Returns the first ready player in dictionary enumeration order, or null when nobody is
    /// ready; RoomView uses it to compare tank levels before readying.
    /// </summary>
    public RoomPlayerInfo GetReadyPlayer()
    {
        RoomPlayerInfo result = null;
        foreach(var entry in players)
        {
            if(entry.Value.ready)
            {
                result = entry.Value;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Scans the values by uid instead of looking up the key; returns null when the local user is
    /// absent.
    /// </summary>
    public RoomPlayerInfo GetSelf()
    {
        RoomPlayerInfo self = null;
        foreach (var entry in players)
        {
            if(entry.Value.uid == SysEnv.userID)
            {
                self = entry.Value;
                break;
            }
        }

        return self;
    }
    #endregion
}
