using System.Collections.Generic;
using DortaLix;
using Message;

/// <summary>
/// The server's answers to the equipment screen: a bought item becomes one the tank owns
/// (TankInfo.equips), a new fitting replaces the tank's slots (TankInfo.equip); each fires its
/// event, on which the screen redraws.
/// </summary>
public class TankEquipSettingsHandle : NetInterface
{
    public void OnRegister()
    {
        Proto.delegate_TankEquipBuyReqRsp += OnBuy;
        Proto.delegate_TankEquipSetReqRsp += OnSet;
    }

    public void OnUnRegister()
    {
        Proto.delegate_TankEquipBuyReqRsp -= OnBuy;
        Proto.delegate_TankEquipSetReqRsp -= OnSet;
    }

    void OnBuy(TankEquipBuyReqRsp p)
    {
        Common.HideLoading();
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.FindTank(p.tankid);
        if (tank != null && !tank.detail.equips.Contains(p.id))
        {
            tank.detail.equips.Add(p.id);
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.TankEquipBuyRsp, p.tankid, p.id);
    }

    void OnSet(TankEquipSetReqRsp p)
    {
        Common.HideLoading();
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.FindTank(p.tankid);
        if (tank != null)
        {
            tank.detail.equip = new List<int>(p.info);
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.TankEquipSetRsp, p.tankid);
    }
}
