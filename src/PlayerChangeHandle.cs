/*
 * Receives the two exchange responses. For the experience exchange it writes each returned DevExp
 * onto the matching tank, broadcasts the updated tank list, then fires ExchangenGlobalExpSuccess.
 * For the coin exchange it fires PlayerChangeSuccess. OnRegister and OnUnRegister add and remove
 * the same delegates and must pair.
 */
using DortaLix;
using DataWrapper;

public class PlayerChangeHandle : NetInterface
{
    public void OnRegister()
    {
        Message.Proto.delegate_ExchangeCoinReqRsp += OnRecvExchangeCoin;
        Message.Proto.delegate_ExchangenGlobalExpReqRsp += OnRecvExchangenGlobalExp;
    }

    private void OnRecvExchangenGlobalExp(Message.ExchangenGlobalExpReqRsp p)
    {
        foreach (var item in p.tank)
        {
            // The FindTank result is used directly, so each returned key must belong to a tank the
            // player owns.
            Player.instance.FindTank(item.key).detail.DevExp = item.value;
        }
     TankStateMessage tmsg=new TankStateMessage();
     tmsg.tanks = Player.instance.tanks;
		// DevExp values are written before either event fires, so the success listener's recount
		// sums the server's values.
		Singleton<EventManager>.Instance.FireEvent(GameEventType.TankListUpdateRsp, tmsg);
        Singleton<EventManager>.Instance.FireEvent(GameEventType.ExchangenGlobalExpSuccess);
    }

    private void OnRecvExchangeCoin(Message.ExchangeCoinReqRsp p)
    {
        Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerChangeSuccess);
    }

    public void OnUnRegister()
    {
        Message.Proto.delegate_ExchangeCoinReqRsp -= OnRecvExchangeCoin;
        Message.Proto.delegate_ExchangenGlobalExpReqRsp -= OnRecvExchangenGlobalExp;
    }
}
