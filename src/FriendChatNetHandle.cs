using System.Collections.Generic;
using DortaLix;
using Message;
using Struct;

/// <summary>
/// The social replies that fill FriendChatModel: the friend list, the players a search by name
/// found, friend requests and removals, players' online states, and the friend, world and room chat
/// lines. Registered once for the session by GlobalMessageHandle; fires FriendsUpdate, FriendChat,
/// WorldChat and RoomChat. The senders ask for a friend, say a line to the world and search players
/// by name.
/// </summary>
public static class FriendChatNetHandle
{
    /// <summary>
    /// The world chat keeps this many latest lines.
    /// </summary>
    private const int MaxWorldChats = 100;

    /// <summary>
    /// Per friend, the id of the newest line already counted as unread, so a history sent again
    /// is not counted twice.
    /// </summary>
    private static readonly Dictionary<int, int> countedChat = new Dictionary<int, int>();

    public static void GlobalRegister()
    {
        Proto.delegate_FriendsListRsp -= OnFriendsList;
        Proto.delegate_FriendsListRsp += OnFriendsList;
        Proto.delegate_FriendsApplyAddRsp -= OnFriendApply;
        Proto.delegate_FriendsApplyAddRsp += OnFriendApply;
        Proto.delegate_FriendsRemoveReqRsp -= OnFriendRemoved;
        Proto.delegate_FriendsRemoveReqRsp += OnFriendRemoved;
        Proto.delegate_FriendsSearchByNameRsp -= OnSearchByName;
        Proto.delegate_FriendsSearchByNameRsp += OnSearchByName;
        Proto.delegate_PlayerStateUpdateRsp -= OnPlayerState;
        Proto.delegate_PlayerStateUpdateRsp += OnPlayerState;
        Proto.delegate_ChatFriendRsp -= OnFriendChat;
        Proto.delegate_ChatFriendRsp += OnFriendChat;
        Proto.delegate_ChatWorldRsp -= OnWorldChat;
        Proto.delegate_ChatWorldRsp += OnWorldChat;
        Proto.delegate_ChatRoomRsp -= OnRoomChat;
        Proto.delegate_ChatRoomRsp += OnRoomChat;
    }

    /// <summary>
    /// Asks the player uid to become a friend.
    /// </summary>
    public static void SendAddFriendReq(int uid)
    {
        FriendsApplyAddReq req = new FriendsApplyAddReq();
        req.uid = uid;
        Common.SendNewProto(req);
        UIMessageBox.ShowTip(Common.Localized("好友申请已发送"));
    }

    /// <summary>
    /// Says a line to every player (the world chat); it comes back in a ChatWorldRsp.
    /// </summary>
    public static void SendWorldChatReq(string content)
    {
        ChatWorldReq req = new ChatWorldReq();
        req.content.CopyData(content);
        Common.SendNewProto(req);
    }

    /// <summary>
    /// Looks for players by name; they come back in a FriendsSearchByNameRsp.
    /// </summary>
    public static void SendSearchByNameReq(string name)
    {
        FriendsSearchByNameReq req = new FriendsSearchByNameReq();
        req.name.CopyData(name);
        Common.SendNewProto(req);
    }

    static void OnFriendsList(FriendsListRsp p)
    {
        FriendChatModel.friendList.Clear();
        foreach (FriendInfo friend in p.list)
        {
            FriendChatModel.friendList[friend.uid] = friend;
        }
        Fire(GameEventType.FriendsUpdate);
    }

    /// <summary>
    /// Another player asks to be a friend: the player may accept.
    /// </summary>
    static void OnFriendApply(FriendsApplyAddRsp p)
    {
        int uid = p.info.uid;
        UIMessageBox.Show(string.Format(Common.Localized("{0}请求添加你为好友"), p.info.name.ToString()), () =>
        {
            FriendsApplyAgreeReq req = new FriendsApplyAgreeReq();
            req.uid = uid;
            Common.SendNewProto(req);
        }, null);
    }

    /// <summary>
    /// The players found join the list with the relation their state gives (a stranger, 200, until
    /// they are friends); a friend already listed stays as it is.
    /// </summary>
    static void OnSearchByName(FriendsSearchByNameRsp p)
    {
        foreach (FriendInfo player in p.list)
        {
            if (player.uid != (int)SysEnv.userID && !FriendChatModel.friendList.ContainsKey(player.uid))
            {
                FriendChatModel.friendList[player.uid] = player;
            }
        }
        Fire(GameEventType.FriendsUpdate);
    }

    static void OnFriendRemoved(FriendsRemoveReqRsp p)
    {
        FriendChatModel.friendList.Remove(p.uid);
        FriendChatModel.unreadChats.Remove(p.uid);
        countedChat.Remove(p.uid);
        RedPointManager.Trigger(RedPointModule.friend, FriendChatModel.unreadTotal > 0);
        Fire(GameEventType.FriendsUpdate);
    }

    /// <summary>
    /// A player's online state changed: the friend and the clan member shown for that uid follow.
    /// </summary>
    static void OnPlayerState(PlayerStateUpdateRsp p)
    {
        FriendInfo friend;
        if (FriendChatModel.friendList.TryGetValue(p.uid, out friend))
        {
            friend.state = p.state;
        }
        ClansMember member = DataProxy.Get<ClansInfoModel>().GetClanMemberByUid((uint)p.uid);
        if (member != null)
        {
            member.state = p.state;
        }
        Fire(GameEventType.FriendsUpdate);
    }

    /// <summary>
    /// Lines with a friend: those the friend said that were not counted yet are unread.
    /// </summary>
    static void OnFriendChat(ChatFriendRsp p)
    {
        int counted;
        countedChat.TryGetValue(p.friendUid, out counted);
        int newest = counted;
        int unread = 0;
        foreach (ChatContentInfo line in p.list)
        {
            if (line.uid != (int)SysEnv.userID && line.id > counted)
            {
                unread++;
                newest = line.id > newest ? line.id : newest;
            }
        }
        countedChat[p.friendUid] = newest;
        if (unread > 0)
        {
            int before;
            FriendChatModel.unreadChats.TryGetValue(p.friendUid, out before);
            FriendChatModel.unreadChats[p.friendUid] = before + unread;
            RedPointManager.Trigger(RedPointModule.friend, true);
        }
        Fire(GameEventType.FriendChat, p);
    }

    static void OnWorldChat(ChatWorldRsp p)
    {
        FriendChatModel.worldChats.AddRange(p.list);
        if (FriendChatModel.worldChats.Count > MaxWorldChats)
        {
            FriendChatModel.worldChats.RemoveRange(0, FriendChatModel.worldChats.Count - MaxWorldChats);
        }
        if (p.list.Count > 0 && UIMainWorldChat.instance != null)
        {
            UIMainWorldChat.instance.ShowChat(p.list[p.list.Count - 1]);
        }
        Fire(GameEventType.WorldChat, p.list);
    }

    static void OnRoomChat(ChatRoomRsp p)
    {
        FriendChatModel.roomChats.Add(p.info);
        Fire(GameEventType.RoomChat, p.info);
    }

    static void Fire(GameEventType type, params object[] args)
    {
        Singleton<EventManager>.Instance.FireEvent(type, args);
    }
}
