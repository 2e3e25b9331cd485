/*
 * Requests store prices for all recharge and gift products from the payment SDK and caches them in
 * the static infoList. getIAPInfos sends one pipe-joined ID request and listens for IAP_INFO
 * events. OnEvent parses each reply through OnReceiveResponse, and the shop views read prices back
 * with GetPriceInfo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DortaLix;


public class ShopData
{
    /// <summary>
    /// Filled only by OnReceiveResponse; once it is non-empty, getIAPInfos returns without sending
    /// a new request.
    /// </summary>
    public static List<PriceInfo> infoList = new List<PriceInfo>();
    public static int listCount = 0;
    // 事件监听
    public static void OnEvent(GameEventType e, object[] args)
    {
        if (e == GameEventType.IAP_INFO)
        {
            listCount++;
            string s = (string)args[0];
            OnReceiveResponse(s);
            // After one valid reply, listCount 1 and infoList.Count 1 already pass this test, and
            // the open ShopView redraws its page with the prices.
            if (listCount >= infoList.Count)
            {
                Common.HideLoading();
                if (ShopView.instance)
                {
                    ShopView.instance.Refresh();
                }
            }
        }
    }

    public static void getIAPInfos()
    {
        if (infoList.Count != 0)
        {

            return;
        }
        Singleton<EventManager>.Instance.Reg(GameEventType.IAP_INFO, OnEvent);
        Common.ShowLoading(10);
        listCount = 0;


        if (infoList.Count == 0)
        {
            string _IAPString = string.Empty;
            // IDs a, b and c give "a|b|c": the first ID is taken as is and each later one gets a
            // leading pipe, Recharge rows before RechargeGift rows.
            foreach (KeyValuePair<uint, Table.Recharge> pair in Table.Recharge.datas)
            {
                if (_IAPString == string.Empty)
                {
                    _IAPString = pair.Value.IAPIDIOS;
                }

                else
                {
                    _IAPString = _IAPString + "|" + pair.Value.IAPIDIOS;
                }
            }
            foreach (KeyValuePair<uint, Table.RechargeGift> pair in Table.RechargeGift.datas)
            {
                if (_IAPString == string.Empty) {
                    _IAPString = pair.Value.IAPIDIOS;
                }

                else {
                    _IAPString = _IAPString + "|" + pair.Value.IAPIDIOS;
                }


            }

            getIAPInfo(_IAPString);
            Debug.Log(" getRechargeIAPInfo :" + _IAPString);

        }
    }

    public static void OnReceiveResponse(string iapInfos)
    {
        string[] str = iapInfos.Split('|');
        // Only replies with exactly three fields, id|price|title, are kept; "x|1.99|Gold" gives id
        // x, price 1.99 and title Gold.
        if (str.Length == 3)
        {
            PriceInfo info = new PriceInfo();
            info.id = str[0];
            info.price = str[1];

            info.title = str[2];
            infoList.Add(info);
        }
        Debug.Log("OnReceiveResponse:" + iapInfos + " infos " + str);
    }

    /// <summary>
    /// A linear search returns the first entry whose id matches; on a miss infoOut keeps its
    /// previous value and false is returned.
    /// </summary>
    public static bool GetPriceInfo(string iapid, ref PriceInfo infoOut)
    {
        foreach(PriceInfo info in infoList)
        {
            if(iapid == info.id)
            {
                infoOut = info;
                return true;
            }
        }
        return false;
    }

    private static   void getIAPInfo(string iapID)
{
        SDKManager.GetPayInfo(iapID);
}
}
