/*
 * Shows queued tips one at a time. Each TipBundle pairs a callback that opens a tip with an isDone
 * check. Update calls the head's callback once and removes the head when isDone reports true. Tank
 * rewards go through this queue, while damage tips are shown at once.
 */
using System;
using System.Collections.Generic;
using DataWrapper;
using Table;
using UnityEngine;

/// <summary>
/// isCalled keeps the callback from running again on later frames while the tip stays open.
/// </summary>
public class TipBundle
{
    public delegate bool isDoneDelegate();

    public Action<GameObject, object> callback;
    public object param;
    public GameObject go;
    public bool isCalled = false;
    public isDoneDelegate isDone;
}

public class UITip : MonoBehaviour
{
    public List<TipBundle> showQueues = new List<TipBundle>();

    static UITip()
    {
    }

    public static void ShowTankGet(PlayerTank tank)
    {
        instance._ShowTankGet(tank);
    }

    private void _ShowTankGet(PlayerTank tank)
    {
        TipBundle tb = new TipBundle();
        tb.param = tank;
        // The tank is read back from param; nothing opens if a tank panel already exists.
        tb.callback = delegate (GameObject g, object obj)
        {
            tank = obj as PlayerTank;
            if(UITankObtain.instance == null)
            {
                GameObject instance = Common.GenerateResource("UI/Tips/UIItemObtainTank");
                UITankObtain gui = instance.GetComponent<UITankObtain>();
                Common.AddToUI(instance);
               
                // Reads the instance that the new panel's Awake has assigned.
                UITankObtain.instance.ShowTankGet(tank);
                NetLog.GetInstance().PostLog("newAddTank:"+tank.data.ID);
            }
        };
        // Reset so a done flag left from an earlier tank does not remove this bundle before it is
        // shown.
        UITankObtain.done = false;
        tb.isDone = new TipBundle.isDoneDelegate(UITankObtain.isDone);
        showQueues.Add(tb);
    }

    /// <summary>
    /// With show false, the panel is still created or moved, then hidden.
    /// </summary>
    public static void ShowDamageTip(HurtInfoType type, Transform parent, Vector3 localPosition, string value, string num,bool show)
    {
        var instance = UIDamageDescTips.Show(type, parent, localPosition, value, num);
        instance.SetActive(show);
    }
    
    private static UITip _instance;

    public static UITip instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("UITip");
                _instance = go.AddComponent<UITip>();
                return _instance;
            }

            return _instance;
        }
    }

    public void OnDestroy()
    {
        _instance = null;
    }

    public void Update()
    {
        // Only the head is examined; a null head or one without a callback is left in place.
        if (showQueues.Count > 0)
        {
            var ins = showQueues[0];
            if (ins != null)
            {
                if (ins.callback != null)
                {
                    // isDone is checked before the first call, so a bundle already done is removed
                    // without being shown.
                    if (!ins.isDone())
                    {
                        if (!ins.isCalled)
                        {
                            ins.isCalled = true;
                            ins.callback(ins.go, ins.param);
                        }
                    }
                    else
                    {
                        showQueues.RemoveAt(0);
                    }
                }
            }
        }
    }
}
