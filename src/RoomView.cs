/*
 * MonoBehaviour that drives the pvp room screen held by UIPVPRoom. On Start it registers for room
 * and friend events, wires the buttons, fills the friend or clan list and the player slots, sets
 * the ready and start indicators, and attaches the shared map selection panel. Room events raised
 * by RoomHandle are handled here: each one refreshes the room view, then refreshes the friend or
 * clan list depending on which tab is selected. Button handlers check local rules such as host
 * rights, ready state and tank level before calling RoomHandle senders. Subclasses override
 * OnClickBegin and the room event hooks, and OnDestroy undoes the registrations and clears the
 * model's reference to this view.
 */
using System;
using System.Collections.Generic;
using Message;
using Struct;
using Table;
using UnityEngine;
using DortaLix;

public class RoomView : MonoBehaviour
{
    const int teamPlayerCount = 5;
    public const int InviteCD = 5;

    /// <summary>
    /// Reads the static UIPVPRoom instance on each access; most methods dereference it without a
    /// null check.
    /// </summary>
    protected UIPVPRoom ui
    {
        get { return UIPVPRoom.instance; }
    }

    public bool noMainUI = false;
    List<Struct.FriendInfo> friendList = new List<Struct.FriendInfo>();
    GameObject selectMapPanel;
    public static DortaLix.Action timekeeperAction;

    /// <summary>
    /// Sends an invite for the given friend uid without the room-state check that the room requests
    /// use.
    /// </summary>
    public static void SendInviteReq(int playerID)
    {
        RoomInviteReq req = new RoomInviteReq();
        req.friendUid = playerID;
        Common.SendNewProto(req);
    }

    /// <summary>
    /// Events are registered first, then buttons are bound and panels filled from RoomModel. The
    /// friend tab is selected last, which also sets currentSelect and its highlight.
    /// </summary>
    public virtual void Start()
    {
        RegUIEvents();

        BindButtons();
        RefreshClans();
        RefreshPlayers();
        RefreshSelfState();

        InitSelectMap();

        UIEventListener.Get(ui.go_btnFriend).onClick = OnClickFriend;
        UIEventListener.Get(ui.go_btnClan).onClick = OnClickFriend;

        OnClickFriend(ui.go_btnFriend);

        Singleton<EventManager>.Instance.Reg(GameEventType.ClansDetailRsp, OnRecvClanDetails);
    }

    /// <summary>
    /// Static, so the selected tab button is shared by all RoomView instances and outlives any one
    /// of them; OnClickFriend hides the highlight of the previous selection through it.
    /// </summary>
    static GameObject currentSelect;

    public void OnRecvClanDetails(GameEventType t, params object[] args)
    {
        RefreshClans();
    }

    /// <summary>
    /// Shared by both tab buttons. For the clan tab, a clan detail request is sent with a loading
    /// indicator when the clan exists but its self entry is not loaded yet; the ClansDetailRsp
    /// event then calls RefreshClans. The button's first child serves as its highlight: the old one
    /// is hidden and the new one shown.
    /// </summary>
    public void OnClickFriend(GameObject go)
    {
        if (go == ui.go_btnClan)
        {
            ui.clanGrid.gameObject.SetActive(true);
            ui.friendGrid.gameObject.SetActive(false);
            if (DataProxy.Get<ClansInfoModel>().exsit && DataProxy.Get<ClansInfoModel>().self == null)
            {
                Common.ShowLoading(10);

                ClansDetailReq packet = new ClansDetailReq();
                int id = DataProxy.Get<ClansInfoModel>().baseInfo.clanID;
                packet.id = id;
                Common.SendNewProto(packet, true, false, 254);
            }
            else
            { 
                RefreshClans();
            }
        }
        if (go == ui.go_btnFriend)
        {
            ui.clanGrid.gameObject.SetActive(false);
            ui.friendGrid.gameObject.SetActive(true);
            RefreshFriends();
        }

        if (currentSelect != null)
        {
            currentSelect.transform.GetChild(0).gameObject.SetActive(false);
        }

        currentSelect = go;
        currentSelect.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Friend grid entries are destroyed here; clan grid entries are not touched. The
    /// ClansDetailRsp registration from Start is removed last.
    /// </summary>
    void OnDestroy()
    {
        ResManager.RemoveUser(this); 
        UnRegUIEvents();

        if (ui != null)
        {
            var children = ui.friendGrid.GetChildList();
            for (int i = 0; i < children.Count; ++i)
            {
                GameObject.Destroy(children[i].gameObject);
            }
        }

        RoomModel.Instance.uiHandle = null;

        Singleton<EventManager>.Instance.UnReg(GameEventType.ClansDetailRsp, OnRecvClanDetails); 
    }

    /// <summary>
    /// Rebuilds the local list from FriendChatModel, counting entries in the online state, sorts it
    /// with CompareFriend and shows online/total; for example, 3 online out of 10 friends shows
    /// "3/10".
    /// </summary>
    public void RefreshFriends()
    {
        friendList.Clear();
        int onLineCount = 0;

        foreach (Struct.FriendInfo f in FriendChatModel.friendList.Values)
        {
            if (f.state == (byte)FriendInfo.State.OnLine)
                onLineCount++;
            friendList.Add(f);
        }

        friendList.Sort(FriendChatModel.CompareFriend);

        ui.memberCount.text = string.Format("{0}/{1}", onLineCount, FriendChatModel.friendList.Values.Count);
        UIController.Refresh(ui.friendGrid, friendList, ui.friendPrefab, this);
        ui.friendScroll.ResetPosition();
    }


    /// <summary>
    /// Three cases: the clan exists but its details are not loaded, so they are requested and the
    /// list waits for ClansDetailRsp; the details are loaded, so members are sorted with
    /// CompareFriend and the online/total count is shown; there is no clan, so an empty grid is
    /// shown with 0 as the online count.
    /// </summary>
    public void RefreshClans()
    {
        if (DataProxy.Get<ClansInfoModel>().exsit)
        {
            if (DataProxy.Get<ClansInfoModel>().self == null)
            {
                Common.ShowLoading(10);

                ClansDetailReq packet = new ClansDetailReq();
                int id = DataProxy.Get<ClansInfoModel>().baseInfo.clanID;
                packet.id = id;
                Common.SendNewProto(packet, true, false, Global.clanFuncID);
            }
            else
            {
                List<ClansMember> friends = new List<ClansMember>();
                int onLineCount = 0;

                foreach (ClansMember f in DataProxy.Get<ClansInfoModel>().detailInfo.members)
                {
                    if (f.state == (byte)ClansMember.State.OnLine)
                        onLineCount++;
                    friends.Add(f);
                }

                ui.memberCount.text = string.Format("{0}/{1}", onLineCount, DataProxy.Get<ClansInfoModel>().detailInfo.members.Count);

                friends.Sort(FriendChatModel.CompareFriend);
                UIController.Refresh(ui.clanGrid, friends, ui.clanPrefab, this);
                ui.friendScroll.ResetPosition();
            }
        }
        else
        {
            List<ClansMember> friends = new List<ClansMember>();

            ui.memberCount.text = string.Format("{0}/{1}", 0, DataProxy.Get<ClansInfoModel>().detailInfo.members.Count);
            UIController.Refresh(ui.clanGrid, friends, ui.clanPrefab, this);
            ui.friendScroll.ResetPosition();
        }
    }

    /// <summary>
    /// Called when the map panel closes; a null battlefield means no choice was made, so the panel
    /// is only hidden and the blur lifted.
    /// </summary>
    void OnMapClose(Battlefield data)
    {
        if (data != null)
        {
            RoomHandle.SendChangeMap((int)data.ID);
        }

        UIBlurHide.UnHide(this.ui.gameObject);
        selectMapPanel.SetActive(false);
    }

    /// <summary>
    /// An ID missing from the battlefield table is treated as 0. Non-training rooms show the random
    /// minimap icon even for a known battlefield; only training rooms show that map's small map.
    /// The map name label is updated only for a known ID.
    /// </summary>
    public void BindMap(uint id)
    {
        if (Battlefield.datas.ContainsKey(id) == false)
        {
            id = 0;
        }

        if (id != 0)
        {
            Battlefield map = Battlefield.Get(id);
            ui.mapName.text = map.Name;
            if (!RoomModel.Instance.IsPVPPractice())
            {
                ui.mapIcon.mainTexture = Common.LoadResource("MiniMap/random", this) as Texture;
            }
            else
            {
                ui.mapIcon.mainTexture = Common.LoadResource("MiniMap/" + Map.Get(map.MapID).SmallMap, this) as Texture;
            }
        }
        else
        {
            ui.mapIcon.mainTexture = Common.LoadResource("MiniMap/random", this) as Texture;
        }
    }

    /// <summary>
    /// The map panel is a shared singleton UI: it is given this view's onClose handler, hidden, and
    /// moved under the room UI's parent before the current map is shown.
    /// </summary>
    void InitSelectMap()
    {
        UILobbyRoomSelectMap.instance.onClose = OnMapClose;
        selectMapPanel = UILobbyRoomSelectMap.instance.gameObject;
        selectMapPanel.gameObject.SetActive(false);
        Common.AddToParent(selectMapPanel.transform, ui.transform.parent);

        BindMap((uint)RoomModel.Instance.roomInfo.battleid);
    }

    /// <summary>
    /// For the 2v2 room type, each player goes into the slot matching its seat index. Other room
    /// types show the local player through RefreshSelf and the rest in a team grid padded with
    /// blank entries up to two; for example, with one other player, one empty RoomPlayerInfo is
    /// added.
    /// </summary>
    public void RefreshPlayers()
    {
        ui.btn_changeSetting.gameObject.SetActive(RoomModel.Instance.IsSelfReady() == false);

        if (ui.roomType == (uint)TankBattle.BattleRoomType.PVP_TYPE_2V2)
        {
            ui.mapCustom.gameObject.SetActive(true);
            ui.mapTeam.gameObject.SetActive(false);

            ui.ResetAllPlayers();
            foreach (RoomPlayerInfo info in RoomModel.Instance.players.Values)
            {
                UIRoomPlayerSetting player = ui.GetPlayer(info.index);
                if (player != null)
                {
                    BindPlayer(player, info);
                }
            }
        }
        else
        {
            ui.mapCustom.gameObject.SetActive(false);
            ui.mapTeam.gameObject.SetActive(true);
            
            List<RoomPlayerInfo> list = new List<RoomPlayerInfo>();
            foreach (KeyValuePair<uint, RoomPlayerInfo> pair in RoomModel.Instance.players)
            {
                if (pair.Value.uid != SysEnv.userID)
                {
                    list.Add(pair.Value);
                }
                else
                {
                    RefreshSelf(pair.Value);
                }
            }
            if (list.Count < 2)
            {
                for (int i = list.Count; i < 2; ++i)
                {
                    list.Add(new RoomPlayerInfo());
                }
            }
            UIController.Refresh(ui.grid_team3, list, ui.teamitem, this);
        }
    }


    /// <summary>
    /// Tank sprites depend on GType: 0 uses the type name and "lv" plus level, any other value uses
    /// the "gt" and "gl" prefixed names. If the tank is not among the player's tanks, only the host
    /// flag and the tank model are updated.
    /// </summary>
    public void RefreshSelf(RoomPlayerInfo self)
    {
        ui.isHost.SetActive(self.host);
        ui.ShowTank(self.tankid);
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.FindTank(self.tankid);
        if (tank != null)
        {
            if (tank.data.GType == 0)
            {
                ui.typeNormal.spriteName = tank.data.Type.ToString();
                ui.levelNormal.spriteName = "lv" + tank.data.Level;
            }
            else
            {
                ui.typeNormal.spriteName = "gt" + tank.data.Type.ToString();
                ui.levelNormal.spriteName = "gl" + tank.data.Level;

            }
            ui.tankName.text = tank.data.Name;
        }
    }

    /// <summary>
    /// The start button is shown only to the host, and the change-setting button is hidden once the
    /// local player is ready. Each seat's change-position button shares one handler, which finds
    /// the seat from the clicked object.
    /// </summary>
    void BindButtons()
    {
        ui.btn_start.gameObject.SetActive(RoomModel.Instance.IsSelfHost());
        ui.btn_changeSetting.gameObject.SetActive(RoomModel.Instance.IsSelfReady() == false);

        UIEventListener.Get(ui.btn_start.gameObject).onClick = OnClickBegin;
        UIEventListener.Get(ui.btn_ready.gameObject).onClick = OnClickReady;
        if (!RoomModel.Instance.IsPVPPractice())
        {
            UIEventListener.Get(ui.btn_changeMap.gameObject).onClick = OnClickButton;
        }
        else
        {
            UIEventListener.Get(ui.btn_changeMap.gameObject).onClick = OnClickButton;
        }
        UIEventListener.Get(ui.btn_changeSetting.gameObject).onClick = OnClickButton;
        UIEventListener.Get(ui.btn_quit.gameObject).onClick = OnClickButton;

        for (int i = 0; i < ui.players.Count; ++i)
        {
            UIEventListener.Get(ui.players[i].changePos.gameObject).onClick = OnClickChangePos;
        }
    }

    /// <summary>
    /// Readying is blocked while the selected tank is in battle. In 5v5 rooms, when another player
    /// is already ready and the local player is not, the selected tank's level must equal that
    /// player's tank level.
    /// </summary>
    void OnClickReady(GameObject go)
    {
        if (DataWrapper.Player.instance.currentSelectedTank.detail.State == (uint)DataWrapper.PlayerTank.TankState.InBattleState)
        {
            UIMessageBox.Show(Common.Localized("当前坦克在战斗中，请切换一台坦克"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            return;
        }

        if (ui.roomType == (uint)TankBattle.BattleRoomType.PVP_TYPE_5V5)
        {
            RoomPlayerInfo other = RoomModel.Instance.GetReadyPlayer();
            if (other != null && RoomModel.Instance.GetSelf().ready == false)
            {
                Tank otherTank = Tank.Get((uint)other.tankid);
                if (otherTank.Level != DataWrapper.Player.instance.currentSelectedTank.data.Level)
                {
                    UIMessageBox.Show(Common.Localized("坦克等级不一致，请换同等级坦克"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
            }
        }

        RoomHandle.SendReady();
    }

    protected virtual void OnClickBegin(GameObject go)
    {
    }

    /// <summary>
    /// Hosts in 5v5 rooms cannot change seats, and non-hosts cannot once they are ready. The seat
    /// index comes from the nearest ancestor with UIRoomPlayerSetting; the search starts at the
    /// parent, so the clicked object itself is never checked.
    /// </summary>
    void OnClickChangePos(GameObject go)
    {
        RoomPlayerInfo self = RoomModel.Instance.playerHandle.GetPlayer(SysEnv.userID);
        if (ui.roomType == (uint)TankBattle.BattleRoomType.PVP_TYPE_5V5 && self.host)
        {
            return;
        }
        else if (self.host == false && self.ready)
        {
            return;
        }

        Transform trans = go.transform;

        while (trans.parent != null)
        {
            trans = trans.parent;
            if (trans.GetComponent<UIRoomPlayerSetting>() != null)
            {
                break;
            }
        }

        uint index = trans.GetComponent<UIRoomPlayerSetting>().index;

        RoomHandle.SendChangePosReq((int)index);
    }

    /// <summary>
    /// Changing the map is host-only and allowed only in 2v2 rooms; other room types show a tip.
    /// The change-setting button returns to the main scenario. Quit asks for confirmation, worded
    /// by host status, and then sends a remove request for the local user.
    /// </summary>
    void OnClickButton(GameObject go)
    {
        if (RoomModel.Instance.IsSelfHost())
        {
            if (go == ui.btn_changeMap.gameObject)
            {
                if (ui.roomType == (uint) TankBattle.BattleRoomType.PVP_TYPE_2V2)
                {
                    selectMapPanel.SetActive(true);
                    if (UILobbyRoomSelectMap.instance)
                    {
                        UILobbyRoomSelectMap.instance.Refresh();
                    }
                }else
                {
                   UIMessageBox.ShowTip(Common.Localized("组队赛不能换地图"));
                }
            }
        }

        if (go == ui.btn_changeSetting.gameObject)
        {
            SystemLoader.LoadScenerio(EScenario.main);
        }

        if (go == ui.btn_quit.gameObject)
        {
            string tip = RoomModel.Instance.IsSelfHost() ? "是否解散房间？" : "是否退出房间？";

            UIMessageBox.Show(Common.Localized(tip), delegate()
            {
                RoomHandle.SendKickPlayer((int)SysEnv.userID);
            }, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
        }
    }

    public void BindPlayer(UIRoomPlayerSetting ups, RoomPlayerInfo data)
    { 
        ups.Refresh(data);
    }

    /// <summary>
    /// The ready and cancel icons swap with the local ready state. The start button is tinted white
    /// only when the local player is host and every player, host included, has the ready flag;
    /// otherwise it is gray.
    /// </summary>
    public void RefreshSelfState()
    {
        if (RoomModel.Instance.IsSelfReady())
        {
            ui.cancleReadyIcon.SetActive(true);
            ui.readyIcon.SetActive(false);
        }
        else
        {
            ui.cancleReadyIcon.SetActive(false);
            ui.readyIcon.SetActive(true);
        }

        if (RoomModel.Instance.IsSelfHost())
        {
            if (RoomModel.Instance.IsAllReady())
            {
                ui.btn_start.GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                ui.btn_start.GetComponent<UISprite>().color = Color.gray;
            }
        }
        else
        {
            ui.btn_start.GetComponent<UISprite>().color = Color.gray;
        }
    }

    /// <summary>
    /// Must stay in step with UnRegUIEvents so OnDestroy removes every registration added here.
    /// </summary>
    private void RegUIEvents()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.Room_InfoUpdate, OnRoomEvent_UI);
        Singleton<EventManager>.Instance.Reg(GameEventType.Room_PlayerUpdate, OnRoomEvent_UI);
        Singleton<EventManager>.Instance.Reg(GameEventType.Room_RemovePlayer, OnRoomEvent_UI);
        Singleton<EventManager>.Instance.Reg(GameEventType.FriendsUpdate, OnRoomEvent_UI);
    }

    private void UnRegUIEvents()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.Room_InfoUpdate, OnRoomEvent_UI);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Room_PlayerUpdate, OnRoomEvent_UI);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Room_RemovePlayer, OnRoomEvent_UI);
        Singleton<EventManager>.Instance.UnReg(GameEventType.FriendsUpdate, OnRoomEvent_UI);
    }

    /// <summary>
    /// Empty hook for subclasses to react to room info changes.
    /// </summary>
    protected virtual void OnRoomInfoUpdate(params object[] args)
    {
         
    }

    /// <summary>
    /// The default reaction to a player update redraws the ready indicators and the player slots.
    /// </summary>
    protected virtual void OnRoomPlayerUpdate(params object[] args)
    {
        RefreshSelfState();
        RefreshPlayers();
    }

    /// <summary>
    /// Removal of the local user is left to RoomModel, which loads the main scenario. For anyone
    /// else, the entry is removed from the model if it is still present, then the slots are redrawn
    /// through the model's current view.
    /// </summary>
    protected virtual void OnRoomPlayerRemove(params object[] args)
    {
        RoomRemovePlayerRsp packet = (RoomRemovePlayerRsp)args[0];
        if (packet.playerid == SysEnv.userID)
        {
            
        }
        else
        {
            uint uid = (uint)packet.playerid;
            if (RoomModel.Instance.players.ContainsKey(uid))
            {
                RoomModel.Instance.players.Remove(uid);
            }
            RoomModel.Instance.uiHandle.RefreshPlayers();
        }

    }

    /// <summary>
    /// Each room event first runs its overridable hook and then refreshes whichever list tab is
    /// selected; FriendsUpdate only refreshes the list.
    /// </summary>
    void OnRoomEvent_UI(GameEventType ev, params object[] args)
    {
        switch (ev)
        {
            case GameEventType.Room_InfoUpdate: 
                OnRoomInfoUpdate(args); 
                if (currentSelect == ui.go_btnClan)
                {
                    RefreshClans();
                }
                else
                {
                    RefreshFriends();
                }
                break;
            case GameEventType.Room_PlayerUpdate: 
                OnRoomPlayerUpdate(args);
                if (currentSelect == ui.go_btnClan)
                {
                    RefreshClans();
                }
                else
                {
                    RefreshFriends();
                }
                break;
            case GameEventType.Room_RemovePlayer: 
                OnRoomPlayerRemove(args);
                if (currentSelect == ui.go_btnClan)
                {
                    RefreshClans();
                }
                else
                {
                    RefreshFriends();
                }
                break;
            case GameEventType.FriendsUpdate:
                if (currentSelect == ui.go_btnClan)
                {
                    RefreshClans();
                }
                else
                {
                    RefreshFriends();
                }
                break;
        }
    }

    /// <summary>
    /// Toggles the player property panel together with the room UI, and only when the room UI's
    /// active state differs from the one requested.
    /// </summary>
    public void ShowUI(bool b)
    {
        if (ui != null)
        {
            if (ui.gameObject.activeSelf != b)
            {
                UIPlayerBasicProp.instance.gameObject.SetActive(b);
                ui.gameObject.SetActive(b);
            }
        }
    }
}
