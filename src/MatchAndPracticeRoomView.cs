/*
 * Two room screens share RoomView: one for a matched battle and one for a training room. They
 * differ in three ways: the room type the panel switches to at Start, the request the start button
 * sends, and how the training room handles room updates. The start button first checks the
 * selected tank. If the tank cannot be used or has too little ammunition, the player is sent back
 * to the lobby with a tip. Only the host can start, and only when every member is ready; otherwise
 * the host gets a tip.
 */
using UnityEngine;

public class MatchRoomView : RoomView
{
    public override void Start()
	{
        // The match screen switches the panel whenever ui exists, while the training screen below
        // also requires the panel to be active.
        if (ui != null)
        {
            ui.Switch((uint)RoomType.RoomType_Match);
        }

        base.Start();
	}

    protected override void OnClickBegin(GameObject go)
    {
        if (DataWrapper.Player.instance.currentSelectedTank.CanUse() == false)
        {
            SystemLoader.LoadScenerio(EScenario.main);
            UIMessageBox.ShowTip(Common.Localized("坦克损坏，请换一辆坦克"));
            return;
        }

        if (DataWrapper.Player.instance.currentSelectedTank.IsBulletReady() == false)
        {
            SystemLoader.LoadScenerio(EScenario.main);
            UIMessageBox.ShowTip(Common.Localized("子弹不足，请补充弹药"));
            return;
        }

        // A member who is not the host gets no response at all from this button.
        if (RoomModel.Instance.IsSelfHost() == true)
        {
            if (RoomModel.Instance.IsAllReady() == true)
            {
                // A loading indicator covers the wait for the server. The matching screen hides it.
                Common.ShowLoading(10);
                RoomHandle.SendBeginMatch();
            }
            else
            {
                if (RoomModel.Instance.IsSelfReady() == false)
                {
                    // When the host is not ready, this tip takes precedence over the one about
                    // other members.
                    UIMessageBox.ShowTip(Common.Localized("请先准备"));
                }
                else if (RoomModel.Instance.IsAllReady() == false)
                {
                    UIMessageBox.ShowTip(Common.Localized("有人没有准备"));
                }
            }
        }
    }
}

public class PracticeRoomView : RoomView
{
    public override void Start()
    {
        if(ui != null && ui.gameObject.activeSelf)
        {
            ui.Switch((uint)RoomType.RoomType_Training);
        }
        base.Start();
    }

    protected override void OnClickBegin(GameObject go)
    {
        if (DataWrapper.Player.instance.currentSelectedTank.CanUse() == false)
        {
            SystemLoader.LoadScenerio(EScenario.main);
            UIMessageBox.ShowTip(Common.Localized("坦克损坏，请换一辆坦克"));
            return;
        }

        if (DataWrapper.Player.instance.currentSelectedTank.IsBulletReady() == false)
        {
            SystemLoader.LoadScenerio(EScenario.main);
            UIMessageBox.ShowTip(Common.Localized("子弹不足，请补充弹药"));
            return;
        }

        if(RoomModel.Instance.IsSelfHost() == true)
        {
            if (RoomModel.Instance.IsAllReady() == true)
            {
                Common.ShowLoading(10);
                // This is the same path as the match room, but it asks the server for a battle
                // directly through SendBeginBattle instead of a match.
                RoomHandle.SendBeginBattle();
            }
            else
            {
                if (RoomModel.Instance.IsSelfReady() == false)
                {
                    UIMessageBox.ShowTip(Common.Localized("请先准备"));
                }
                else if (RoomModel.Instance.IsAllReady() == false)
                {
                    UIMessageBox.ShowTip(Common.Localized("有人没有准备"));
                }
            }
        }
    }

    /// <summary>
    /// Replaces the base handler without calling it. args[0] must be a Struct.RoomInfo, and its
    /// battleid picks the map that is bound.
    /// </summary>
    protected override void OnRoomInfoUpdate(object[] args)
    {
        Struct.RoomInfo _roomInfo = (Struct.RoomInfo)args[0];
        BindMap((uint)_roomInfo.battleid);
        
        // A room reported in state 2 shows the same loading indicator that a host sees after
        // pressing start.
        if(_roomInfo.state == 2)
        {
            Common.ShowLoading(10);
        }
    }
}
