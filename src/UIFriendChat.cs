using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DortaLix;
using Struct;

/// <summary>
/// The friend chat screen: the friend list (one UIFriendState row per friend, online friends
/// first), the lines said with the chosen friend, and an input that sends to that friend.
/// Choosing a friend clears that friend's unread count. The world channel, chosen instead of a
/// friend, shows the world chat and sends to it; a search by name adds the players found to the
/// list, and the chosen one may be asked to be a friend.
/// </summary>
public class UIFriendChat : MonoBehaviour
{
    public UIGrid friendGrid;
    public UIScrollView friendScroll;
    public UIFriendState friendItem;
    public UILabel chatName;
    public UILabel chatContent;
    public UIInput input;
    public GameObject send;
    public GameObject world;
    public UIInput searchName;
    public GameObject search;
    public GameObject addFriend;

    /// <summary>
    /// The world channel is chosen (no friend is).
    /// </summary>
    bool worldChosen;

    /// <summary>
    /// The rows by friend uid; a row adds itself when it is given this screen as parent, so the
    /// map is emptied before the rows are bound again.
    /// </summary>
    public Dictionary<int, UIFriendState> friendMap = new Dictionary<int, UIFriendState>();

    /// <summary>
    /// Lines said with each friend, by friend uid, as the chat replies brought them while a chat
    /// screen was open.
    /// </summary>
    static Dictionary<int, List<ChatContentInfo>> chats = new Dictionary<int, List<ChatContentInfo>>();

    void Awake()
    {
        UIEventListener.Get(send).onClick = OnClickSend;
        UIEventListener.Get(world).onClick = OnClickWorld;
        UIEventListener.Get(search).onClick = OnClickSearch;
        UIEventListener.Get(addFriend).onClick = OnClickAddFriend;
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.FriendsUpdate, OnEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.FriendChat, OnEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.WorldChat, OnEvent);
        Refresh();
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.FriendsUpdate, OnEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.FriendChat, OnEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.WorldChat, OnEvent);
    }

    /// <summary>
    /// Rebuilds the friend list. The chosen friend stays chosen (UIFriendState keeps the uid);
    /// with none chosen and not the world, the first friend is. A row is chosen by a click.
    /// </summary>
    public void Refresh()
    {
        List<FriendInfo> friends = new List<FriendInfo>(FriendChatModel.friendList.Values);
        friends.Sort(FriendChatModel.CompareFriend);

        friendMap.Clear();
        Common.SmartGrid(friendGrid, friends.Count, friendItem.gameObject);
        for (int i = 0; i < friends.Count; i++)
        {
            UIFriendState row = friendGrid.GetChild(i).GetComponent<UIFriendState>();
            row.SetData(friends[i]);
            row.OnSelected(false);
            row.SetParent(this);
            UIEventListener.Get(row.gameObject).onClick = OnClickFriend;
        }
        friendGrid.Reposition();
        friendScroll.ResetPosition();

        if (!worldChosen && !friendMap.ContainsKey(UIFriendState.currentFriendUID))
        {
            UIFriendState.current = null;
            if (friends.Count > 0)
            {
                SelectFriend(friendMap[friends[0].uid]);
            }
        }
        ShowChat();
    }

    /// <summary>
    /// Makes row the chosen friend: it alone is highlighted, its unread count is cleared and its
    /// lines are shown.
    /// </summary>
    public void SelectFriend(UIFriendState row)
    {
        if (UIFriendState.current != null && UIFriendState.current != row)
        {
            UIFriendState.current.OnSelected(false);
        }
        UIFriendState.current = row;
        row.OnSelected(true);
        worldChosen = false;

        int uid = row.GetData().uid;
        FriendChatModel.unreadChats.Remove(uid);
        row.SetUnread(0);
        ShowChat();
    }

    /// <summary>
    /// A chat reply adds its lines to that friend's; they show at once for the chosen friend, the
    /// other rows update their unread badge.
    /// </summary>
    void OnEvent(GameEventType type, object[] args)
    {
        if (type == GameEventType.FriendsUpdate)
        {
            Refresh();
            return;
        }
        if (type == GameEventType.WorldChat)
        {
            ShowChat();
            return;
        }

        Message.ChatFriendRsp rsp = args != null && args.Length > 0 ? args[0] as Message.ChatFriendRsp : null;
        if (rsp != null)
        {
            List<ChatContentInfo> lines;
            if (!chats.TryGetValue(rsp.friendUid, out lines))
            {
                lines = new List<ChatContentInfo>();
                chats.Add(rsp.friendUid, lines);
            }
            lines.AddRange(rsp.list);
        }

        foreach (KeyValuePair<int, UIFriendState> pair in friendMap)
        {
            if (pair.Key == UIFriendState.currentFriendUID)
            {
                FriendChatModel.unreadChats.Remove(pair.Key);
                pair.Value.SetUnread(0);
            }
            else
            {
                int unread;
                FriendChatModel.unreadChats.TryGetValue(pair.Key, out unread);
                pair.Value.SetUnread(unread);
            }
        }
        ShowChat();
    }

    /// <summary>
    /// Shows the chosen friend's name and lines, or the world chat's, one "name: text" line each,
    /// oldest first.
    /// </summary>
    void ShowChat()
    {
        UIFriendState row = UIFriendState.current;
        List<ChatContentInfo> lines = null;
        if (worldChosen)
        {
            chatName.text = string.Empty;
            lines = FriendChatModel.worldChats;
        }
        else if (row == null)
        {
            chatName.text = string.Empty;
            chatContent.text = string.Empty;
            return;
        }
        else
        {
            chatName.text = row.GetData().name.ToString();
            chats.TryGetValue(row.GetData().uid, out lines);
        }

        StringBuilder text = new StringBuilder();
        if (lines != null)
        {
            foreach (ChatContentInfo line in lines)
            {
                if (text.Length > 0)
                {
                    text.Append('\n');
                }
                text.AppendFormat("{0}: {1}", line.name.ToString(), line.content.ToString());
            }
        }
        chatContent.text = text.ToString();
    }

    /// <summary>
    /// Sends the input's text to the chosen friend or to the world; blank text or neither sends
    /// nothing.
    /// </summary>
    void OnClickSend(GameObject go)
    {
        string text = input.value == null ? string.Empty : input.value.Trim();
        if (text.Length > 0 && worldChosen)
        {
            FriendChatNetHandle.SendWorldChatReq(text);
            input.value = string.Empty;
            return;
        }
        if (text.Length == 0 || UIFriendState.current == null)
        {
            return;
        }

        Message.ChatFriendReq req = new Message.ChatFriendReq();
        req.friendUid = UIFriendState.current.GetData().uid;
        req.content.CopyData(text);
        Common.SendNewProto(req);
        input.value = string.Empty;
    }

    void OnClickFriend(GameObject go)
    {
        SelectFriend(go.GetComponent<UIFriendState>());
    }

    /// <summary>
    /// Chooses the world channel: no friend is chosen while it is.
    /// </summary>
    void OnClickWorld(GameObject go)
    {
        if (UIFriendState.current != null)
        {
            UIFriendState.current.OnSelected(false);
            UIFriendState.current = null;
        }
        worldChosen = true;
        ShowChat();
    }

    /// <summary>
    /// Looks for players by the name typed; a blank name sends nothing.
    /// </summary>
    void OnClickSearch(GameObject go)
    {
        string name = searchName.value == null ? string.Empty : searchName.value.Trim();
        if (name.Length > 0)
        {
            FriendChatNetHandle.SendSearchByNameReq(name);
        }
    }

    /// <summary>
    /// Asks the chosen player to be a friend.
    /// </summary>
    void OnClickAddFriend(GameObject go)
    {
        if (UIFriendState.current != null)
        {
            FriendChatNetHandle.SendAddFriendReq(UIFriendState.current.GetData().uid);
        }
    }
}
