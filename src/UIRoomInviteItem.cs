using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the rows of the PVP room's friend and clan lists: the name with clan tag, the online
/// state, and an invite button. The button shows only for an online player who is not the local
/// player and not in the room yet; after an invite it stays disabled for RoomView.InviteCD
/// seconds.
/// </summary>
public class UIRoomInviteItem<T> : UIScrollItemInterface<T>
{
    public UILabel playerName;
    public UISprite online;
    public GameObject invite;

    protected int uid;

    /// <summary>
    /// Time of the last invite per uid, kept per list so a recycled row keeps the cool-down.
    /// </summary>
    static Dictionary<int, float> lastInvites = new Dictionary<int, float>();

    protected void Bind(int uid, string name, string clanShortName, bool isOnline)
    {
        this.uid = uid;
        // The clan tag is prefixed in NGUI colour markup, as in the friend lists.
        if (string.IsNullOrEmpty(clanShortName))
        {
            playerName.text = name;
        }
        else
        {
            playerName.text = string.Format("[FFC600FF][{0}][-]{1}", clanShortName, name);
        }
        online.color = isOnline ? Color.green : Color.grey;

        bool canInvite = isOnline && uid != (int)SysEnv.userID && !RoomModel.Instance.isInRoom((uint)uid);
        invite.SetActive(canInvite);
        UIEventListener.Get(invite).onClick = OnClickInvite;
        RefreshCoolDown();
    }

    void OnClickInvite(GameObject go)
    {
        if (CoolingDown())
        {
            return;
        }
        lastInvites[uid] = Time.time;
        RoomView.SendInviteReq(uid);
        UIMessageBox.ShowTip(Common.Localized("邀请已发送"));
        RefreshCoolDown();
    }

    bool CoolingDown()
    {
        float last;
        return lastInvites.TryGetValue(uid, out last) && Time.time - last < RoomView.InviteCD;
    }

    void RefreshCoolDown()
    {
        invite.GetComponent<UIButton>().isEnabled = !CoolingDown();
    }

    void Update()
    {
        if (invite.activeSelf)
        {
            RefreshCoolDown();
        }
    }
}
