using UnityEngine;
using Struct;

/// <summary>
/// One seat of the PVP room: a fixed slot of a practice room, or a row of a match room's team list.
/// A RoomPlayerInfo with uid 0 is an empty seat.
/// </summary>
public class UIRoomPlayerSetting : UIScrollItemInterface<RoomPlayerInfo>
{
    /// <summary>
    /// The seat's place as RoomPlayerInfo.index counts it; UIPVPRoom numbers its fixed slots.
    /// </summary>
    public uint index;
    /// <summary>
    /// Asks to move the local player into this seat; RoomView binds it.
    /// </summary>
    public GameObject changePos;
    public UILabel playerName;
    public UITexture tankIcon;
    public UILabel tankName;
    public GameObject host;
    public GameObject ready;
    /// <summary>
    /// Shown while nobody sits here.
    /// </summary>
    public GameObject empty;
    /// <summary>
    /// Shown to the host on another player's seat: removes that player from the room.
    /// </summary>
    public GameObject kick;

    public RoomPlayerInfo data;

    void Awake()
    {
        UIEventListener.Get(kick).onClick = OnClickKick;
    }

    void OnClickKick(GameObject go)
    {
        RoomHandle.SendKickPlayer(data.uid);
    }

    public override void Refresh(RoomPlayerInfo data)
    {
        this.data = data;
        bool seated = data != null && data.uid != 0;
        empty.SetActive(!seated);
        playerName.gameObject.SetActive(seated);
        tankIcon.gameObject.SetActive(seated);
        tankName.gameObject.SetActive(seated);
        host.SetActive(seated && data.host);
        ready.SetActive(seated && data.ready);
        kick.SetActive(seated && data.uid != SysEnv.userID && RoomModel.Instance.IsSelfHost());
        if (!seated)
        {
            return;
        }

        // The clan tag is prefixed in NGUI colour markup, as in the friend lists.
        if (data.clanShortName.GetLength() == 0)
        {
            playerName.text = data.name.ToString();
        }
        else
        {
            playerName.text = string.Format("[FFC600FF][{0}][-]{1}", data.clanShortName.ToString(), data.name.ToString());
        }

        if (Table.Tank.datas.ContainsKey((uint)data.tankid))
        {
            tankIcon.mainTexture = Common.LoadResource("TankIcons/" + data.tankid, this) as Texture;
            tankName.text = Table.Tank.Get((uint)data.tankid).Name;
        }
        else
        {
            // No tank chosen yet.
            tankIcon.mainTexture = null;
            tankName.text = string.Empty;
        }
    }
}
