/*
 * Turns each resource-change response from the server into a news message, stores it on the player
 * and raises the new-message event. It then updates the matching player resource and raises a
 * resource-change event with the difference. OnRegister and OnUnRegister add and remove the same
 * handler, so they are meant to be called in pairs.
 */
using UnityEngine;
using DataWrapper;
using DortaLix;
public class NewsNetHandle : NetInterface
{
    public void OnRegister()
    {
        Message.Proto.delegate_ResourceChangeRsp += OnRecvResourceChange;
    }

    void OnRecvResourceChange(Message.ResourceChangeRsp p)
    {
        NewsMessageModel model = new NewsMessageModel();
        model.rsp = p;
        // The id is taken from the current clock ticks.
        model.id = System.DateTime.Now.Ticks;
        model.type = NewsType.ResourcesMessage;
        model.dateTime = System.DateTime.Now;

        Player.instance.message.messages.Add(model);

        // NewMessage fires before the player fields below change, so its listeners still see the
        // old values.
        Singleton<EventManager>.Instance.FireEvent(GameEventType.NewMessage);

        Player.instance._isNewMessage = true;

        // newValue is the change, not the total: gold 100 and curValue 150 give 50, and gold
        // becomes 150. Unknown types leave it 0 but still fire the event.
        int newValue = 0;
        switch (p.type)
        {
            case 1:
                newValue = (int)(p.curValue - Player.instance.goldNew);
                Player.instance.goldNew = (uint)p.curValue;
                break;
            case 2:
                newValue = (int)(p.curValue - Player.instance.coinNew);
                Player.instance.coinNew = (uint)p.curValue;
                break;
            case 3:
                newValue = (int)(p.curValue - Player.instance.globalexp);
                Player.instance.globalexp = (uint)p.curValue;
                break;
            case 4:
                newValue = (int)(p.curValue - Player.instance.VIP.vipTime);
                Player.instance.VIP.vipTime = p.curValue;
                break;
            case 5:
                newValue = (int)(p.curValue - Player.instance.parking);
                Player.instance.parking = p.curValue;
                Util.Log("车位变化 " + p.curValue);
                break;
            default:
                break;
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.ResourceChange,
            (uint)p.type,
            newValue,
            p.reason);
    }
    public void OnUnRegister()
    {
        Message.Proto.delegate_ResourceChangeRsp -= OnRecvResourceChange;
    }

}
