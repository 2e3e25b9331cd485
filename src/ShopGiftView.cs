/*
 * Controls the gift shop panel. It lists the gifts that are visible and not expired, keeps one row
 * selected, and buys the selected gift through the platform's product id. When enabled it
 * refreshes, then filters again every 30 seconds until disabled, so expired gifts drop out of the
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Table;
using UnityEngine;
using DortaLix;
public class ShopGiftView : MonoBehaviour
{
    public UIGrid grid;
    public ShopGiftItemView item;
    public ShopGiftItemView select;
    public int currentCount = 0;
    DortaLix.Action timer;
    public GameObject buy;
    public UILabel detail;
    public ShopGiftItemDetail detailView;
    public UILabel currentPrice;
    public GameObject infobtn;
    void Start()
    {
        UIEventListener.Get(buy.gameObject).onClick = OnBuyGift;
        UIEventListener.Get(infobtn).onClick = (go) => detailView.gameObject.SetActive(true);
        detailView.gameObject.SetActive(false);
    }

    void OnBuyGift(GameObject go)
    {
        if (select != null)
        {
            // Only Android and iPhone builds start a purchase; on other platforms the click does
            // nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                ShopGoldView.enterGoldBuy(select.data.IAPIDAndroid);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ShopGoldView.enterGoldBuy(select.data.IAPIDIOS);
            }
        }
    }

    void OnEnable()
    {
        Refresh();
        StartCoroutine("RefreshCountDown");
    }

    void OnDisable()
    {
        StopCoroutine("RefreshCountDown");
    }

    void OnDestroy()
    {
    }

    System.Collections.IEnumerator RefreshCountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(30);

            Refresh();
        }
    }

    public void Refresh()
    {
        List<RechargeGift> items = new List<RechargeGift>();
        currentCount = Fitter(out items);

        // When no gifts are left, the whole panel hides itself.
        gameObject.SetActive(currentCount != 0);
        UIController.Refresh(grid, items, item, this);

        // The selection is applied again so the detail and price labels match the rebuilt list; if
        // nothing is chosen yet, the first grid row is selected.
        if (select == null)
        {
            var f = grid.transform.GetChild(0).GetComponent<ShopGiftItemView>();
            f.OnSelectItem(f.bg.gameObject);
        }
        else
        {
            select.OnSelectItem(select.bg.gameObject);
        }
    }

    public int Fitter(out List<RechargeGift> rets)
    {
        rets = new List<RechargeGift>();
        foreach (RechargeGift data in Table.RechargeGift.datas.Values)
        {
            // A gift is kept when auditing or when ShowInStore is 1, and only if it has no time
            // limit or ends after server time. For example, TimeLimit 1000 at server time 900
            // leaves 100, so the gift is kept.
            if (((GameUpdater.isAuditing == true) || (data.ShowInStore == 1)) &&
                (data.TimeLimit == "0" || int.Parse(data.TimeLimit) - SysEnv.logicSrvTime > 0))
            {
                rets.Add(data);
            }
        }
        return rets.Count;
    }
}
