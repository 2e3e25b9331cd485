/*
 * Applies the server's reply to a battle-tank change by storing the chosen tank id. When the
 * selection actually changes, it also swaps the selected tank and fires
 * ChangeSelectBattleTankSuccess.
 */
using UnityEngine;
using ProtoBuf;
using Message;
using DortaLix;

public class UserTeamGroupHandle : NetInterface
{
    public UserTeamGroupHandle()
    {

    }

    public void OnRegister()
    {
        Message.Proto.delegate_ChangeBattleTankRsp += new Proto.Delegate_ChangeBattleTankRsp(OnRecvChangeBattleTank);
    }

    void OnRecvChangeBattleTank(ChangeBattleTankRsp p)
    {
        // The id is stored before any check, so it is updated even when no event follows.
        DataWrapper.Player.instance.currentSelectedTankID = p.id;
        if (DataWrapper.Player.instance.currentSelectedTank != null)
        {
            // For example, with tank 3 selected, a reply of 3 fires nothing; a reply of 7 looks up
            // tank 7 and fires the event with 7.
            if (p.id != DataWrapper.Player.instance.currentSelectedTank.id)
            {
                DataWrapper.Player.instance.currentSelectedTank = DataWrapper.Player.instance.FindTank(p.id);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.ChangeSelectBattleTankSuccess, p.id);
            }
        }
        else
        {
            DataWrapper.Player.instance.currentSelectedTank = DataWrapper.Player.instance.FindTank(p.id);
            Singleton<EventManager>.Instance.FireEvent(GameEventType.ChangeSelectBattleTankSuccess, p.id);
        }
    }

    public void OnUnRegister()
    {
        Message.Proto.delegate_ChangeBattleTankRsp -= new Proto.Delegate_ChangeBattleTankRsp(OnRecvChangeBattleTank);
    }
}
