/*
 * Handles one container slot's info and open buttons, found as children named btnBox and btnOpen.
 * The info button publishes this slot's tag through static itemIndex and UIOpenBoxInfo.boxID, then
 * shows the info popup. The open button checks the matching UIOpenBox timer and either sends an
 * open request at once or first asks the player to confirm a gold payment.
 */
using UnityEngine;
using DortaLix;

public class UIOpenBoxItem : MonoBehaviour {

    /// <summary>
    /// Shared by all slots and set from the clicked slot's tag just before use. OpenBoxReq sends it
    /// as the request type.
    /// </summary>
    public static uint itemIndex = 0;
    public uint tag;
    public UILabel lblTime;
    public UILabel lblSpendNum;
    public UILabel lblSpendCaption;

    public UISprite sprCoin;
    public GameObject rewardInfo;

    void Start()
    {
        Transform btnInfo = gameObject.transform.Find("btnBox");
        UIEventListener.Get(btnInfo.gameObject).onClick = onClickInfo;
        Transform btnOpen = gameObject.transform.Find("btnOpen");
        UIEventListener.Get(btnOpen.gameObject).onClick = onClickOpen;
    }

    void onClickInfo(GameObject go)
    {
        itemIndex = tag;
        UIOpenBoxInfo.boxID = itemIndex;
        rewardInfo.SetActive(true);
    }

    void OpenBoxReq()
    {
        Common.ShowLoading();
        Message.ContainerOpenReq req = new Message.ContainerOpenReq();
        req.type = (byte)itemIndex;
        Common.SendNewProto(req);
        // Logged for every open request, whether gold was paid or not.
        SDKManager.LogPay("集装箱" + req.type, 1);

    }

    void onClickOpen(GameObject go)
    {
        itemIndex = tag;
        // Slot 1 opens only when its timer is done and otherwise does nothing. Slots 2 and 3 open
        // free when ready, or after a gold confirmation priced from SystemConfig. Any tag above 3
        // always asks for 300 gold, and tag 0 does nothing.
        if (itemIndex == 1)
        {
            if (UIOpenBox.time1 <= 0)
            {
                OpenBoxReq();
            }
        }
        else if(itemIndex == 2)
        {
            if (UIOpenBox.time2 <= 0)
            {
                OpenBoxReq();
            }
            else
            {
                int spendGold = SystemConfig.Instance.GetIntFromNumber("ContainerOpenType2Price");
                UIAlert.UseGold((uint)spendGold, () =>
                {
                    OpenBoxReq();
                });	
            }
        }
        else if (itemIndex == 3)
        {
            if (UIOpenBox.time3 <= 0)
            {
                OpenBoxReq();
            }
            else
            {
                int spendGold = SystemConfig.Instance.GetIntFromNumber("ContainerOpenType3Price");
                UIAlert.UseGold((uint)spendGold, () =>
                {
                    OpenBoxReq();
                });	
            }
        }
        else if (itemIndex > 3)
        {
            UIAlert.UseGold(300, () =>
            {
                OpenBoxReq();
            });
        }
    }
}
