using System.Collections.Generic;
using UnityEngine;
using TankBattle;

/// <summary>
/// The PVP room panel ("UI/Pvp/PVP_MainPanel"): the widgets a RoomView drives. One panel lives at
/// a time and is reached through instance. roomType says which layout shows: the fixed slots of a
/// practice room (2v2) or the team list of a match room (5v5).
/// </summary>
public class UIPVPRoom : MonoBehaviour
{
    public static UIPVPRoom instance;

    /// <summary>
    /// A BattleRoomType value; Switch sets it.
    /// </summary>
    public uint roomType = (uint)BattleRoomType.PVP_TYPE_5V5;

    [Header("Invite lists")]
    public GameObject go_btnFriend;
    public GameObject go_btnClan;
    public UIGrid friendGrid;
    public UIGrid clanGrid;
    public UIScrollView friendScroll;
    public UILabel memberCount;
    public UIRoomFriendItem friendPrefab;
    public UIRoomClanItem clanPrefab;

    [Header("Map")]
    public UILabel mapName;
    public UITexture mapIcon;

    [Header("Buttons")]
    public UIButton btn_start;
    public UIButton btn_ready;
    public UIButton btn_changeMap;
    public UIButton btn_changeSetting;
    public UIButton btn_quit;
    public GameObject readyIcon;
    public GameObject cancleReadyIcon;

    /// <summary>
    /// The fixed slots of a practice room, in seat order.
    /// </summary>
    [Header("Seats")]
    public GameObject mapCustom;
    public List<UIRoomPlayerSetting> players = new List<UIRoomPlayerSetting>();
    /// <summary>
    /// The other players of a match room; the local player shows in the self widgets below.
    /// </summary>
    public GameObject mapTeam;
    public UIGrid grid_team3;
    public UIRoomPlayerSetting teamitem;

    [Header("Self")]
    public GameObject isHost;
    public UITexture tankIcon;
    public UISprite typeNormal;
    public UISprite levelNormal;
    public UILabel tankName;

    void Awake()
    {
        instance = this;
        // Without slots set on the panel, the seat components under mapCustom are the slots.
        if (players.Count == 0)
        {
            players.AddRange(mapCustom.GetComponentsInChildren<UIRoomPlayerSetting>(true));
        }
        // A slot's seat number is its place in players.
        for (int i = 0; i < players.Count; ++i)
        {
            players[i].index = (uint)i;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Shows the layout of a room type (a RoomType value, which BattleRoomType mirrors).
    /// </summary>
    public void Switch(uint type)
    {
        roomType = type;
        bool custom = type == (uint)BattleRoomType.PVP_TYPE_2V2;
        mapCustom.SetActive(custom);
        mapTeam.SetActive(!custom);
    }

    /// <summary>
    /// The fixed slot with seat number index, or null when there is none.
    /// </summary>
    public UIRoomPlayerSetting GetPlayer(uint index)
    {
        for (int i = 0; i < players.Count; ++i)
        {
            if (players[i].index == index)
            {
                return players[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Empties every fixed slot, before the seated players are bound again.
    /// </summary>
    public void ResetAllPlayers()
    {
        for (int i = 0; i < players.Count; ++i)
        {
            players[i].Refresh(new Struct.RoomPlayerInfo());
        }
    }

    /// <summary>
    /// Shows the local player's tank; a tank id the table lacks shows none.
    /// </summary>
    public void ShowTank(int tankid)
    {
        if (Table.Tank.datas.ContainsKey((uint)tankid))
        {
            tankIcon.mainTexture = Common.LoadResource("TankIcons/" + tankid, this) as Texture;
        }
        else
        {
            tankIcon.mainTexture = null;
        }
    }
}
