using System.Collections.Generic;
using DortaLix;
using Message;

/// <summary>
/// The server's answer to a tank loadout change (TankItemSetReqRsp, as sent by the item, shell and
/// coating screens): type 0 battle items, 1 cost items, 2 shells, 3 coatings. The new slots and
/// auto-buy flag go into the player's data (the tank's TankInfo and the holder the screens read),
/// then the event of that kind fires.
/// </summary>
public class BattleItemSettingHandler : NetInterface
{
    public void OnRegister()
    {
        Proto.delegate_TankItemSetReqRsp += OnItemSet;
    }

    public void OnUnRegister()
    {
        Proto.delegate_TankItemSetReqRsp -= OnItemSet;
    }

    void OnItemSet(TankItemSetReqRsp p)
    {
        DataWrapper.Player player = DataWrapper.Player.instance;
        DataWrapper.PlayerTank tank = player.FindTank(p.tankid);
        TankItemInfo info = new TankItemInfo();
        info.autoBuy = p.autoBuy;
        info.nums.AddRange(p.value);
        Common.HideLoading();
        switch (p.type)
        {
            case 0:
                player.battleItems.battleItems[p.tankid] = info;
                if (tank != null)
                {
                    tank.detail.supplyItem = new List<int>(p.value);
                    tank.detail.supplyItemAutoBuy = p.autoBuy;
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.BattleItemSetRsp, p.tankid);
                break;
            case 1:
                player.battleItems.costItems[p.tankid] = info;
                if (tank != null)
                {
                    tank.detail.material = new List<int>(p.value);
                    tank.detail.materialAutoBuy = p.autoBuy;
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.CostItemSetRsp, p.tankid);
                break;
            case 2:
                player.bulletSetting.infos[p.tankid] = info;
                if (tank != null)
                {
                    tank.detail.bullet = new List<int>(p.value);
                    tank.detail.bulletAutoBuy = p.autoBuy;
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.BulletSetting);
                break;
            case 3:
                player.battleItems.coatingItems[p.tankid] = info;
                if (tank != null)
                {
                    tank.detail.coating = new List<int>(p.value);
                    tank.detail.coatingAutoBuy = p.autoBuy;
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.CoatingItemSetRsp, p.tankid);
                break;
            default:
                UnityEngine.Debug.LogError("TankItemSetReqRsp: unknown type " + p.type);
                break;
        }
    }
}
