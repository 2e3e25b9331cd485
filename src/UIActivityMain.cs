/*
 * Drives the activity screen. On Start it fills a selectable list with the activities open at
 * server time, then selects the first one. Selecting an item shows its rewards, icon, jump button,
 * dates and description. Each list item's name holds its activity ID, which is parsed back on
 * selection. When ActivityInfoUpdated fires, red points and the selected activity are rebound from
 * ActivityManager data. With no open activity, the left and right panels are hidden instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIActivityMain : UIController
{

    public UIGrid activitySelection;
    public UILabel activityTime;
    public UILabel activityDesc;
    public GameObject sevendayActivity;
    public UIGrid activityItems;

    protected GameObject currentSelected = null;
    protected List<Table.ActiveOpen> openActivitys;

    public UITexture texture;
    public GameObject button_jump;

    public UIActivityMain instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
        UIEventListener.Get(sevendayActivity).onClick = (GameObject go) =>
        {
            SystemLoader.LoadScenerio(EScenario.activitySevenDay);
        };

        //初始化选中的活动
        openActivitys = ActivityManager.GetActivitys();
        // openActivitys is ActivityManager's shared static list, so a GetActivitys call elsewhere
        // clears and refills it under this screen.
        if (openActivitys.Count > 0)
        {
            BindOpenActivitys(openActivitys);
            Debug.Log("开放活动数量 = " + openActivitys.Count);
            OnSelectActivity(activitySelection.transform.GetChild(0).gameObject);
            // Registration happens only when activities exist, while OnDestroy unregisters in
            // either case.
            Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.ActivityInfoUpdated, OnRecvEvent);
        }
        else
        {
            var go = transform.FindChild("left");
            if (go != null)
                go.gameObject.SetActive(false);
            go = go.FindChild("right");
            if (go != null)
                go.gameObject.SetActive(false);
        }
        
    }

    protected void OnRecvEvent(GameEventType ev, object[] args)
    {
        //更新活动的红点
        UpdateRedpoints(openActivitys);
        if (currentSelected != null)
        {
            BindSelectedActivity(currentSelected);
        }
    }

    protected void UpdateRedpoints(List<Table.ActiveOpen> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Table.ActiveOpen table = list[i];
            // Grid children are matched to list entries by position, in the order
            // BindOpenActivitys laid them out.
            GameObject item = instance.activitySelection.transform.GetChild(i).gameObject;
            UIObjectMap map = item.GetComponent<UIObjectMap>();
            UISprite redPoint = map.Get("redpoint").GetComponent<UISprite>();
            redPoint.alpha = 0;
            // The red point shows if any id in the pipe-separated Rewards string is claimable. For
            // example, 101|102 with 102 in canPickRewardList sets alpha 1. Every part must parse
            // as an int.
            string[] rwds = table.Rewards.Split('|');

            foreach (string s in rwds)
            {
                int id = int.Parse(s);
                if (ActivityManager.canPickRewardList.Contains(id))
                {
                    redPoint.alpha = 1;
                    break;
                }
            }

        }
    }

    protected void BindOpenActivitys(List<Table.ActiveOpen> list)
    {
        Common.SmartGrid(activitySelection, list.Count, activitySelection.transform.GetChild(0).gameObject);

        for (int i = 0; i < list.Count; i++)
        {
            Table.ActiveOpen table = list[i];
            GameObject item = activitySelection.transform.GetChild(i).gameObject;
            // BindSelectedActivity parses this name back into the table ID.
            item.name = table.ID.ToString();
            UIObjectMap map = item.GetComponent<UIObjectMap>();
            map.Get("name").GetComponent<UILabel>().text = table.Title;

            UIEventListener.Get(item).onClick = OnSelectActivity;
        }
        UpdateRedpoints(list);
        activitySelection.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    protected void OnSelectActivity(GameObject go)
    {
        // Clicking the item that is already selected does nothing.
        if (go == currentSelected)
            return;

        if (currentSelected != null)
            currentSelected.GetComponent<UIObjectMap>().Get("selected").gameObject.SetActive(false);

        currentSelected = go;
        UIObjectMap map = currentSelected.GetComponent<UIObjectMap>();
        map.Get("selected").gameObject.SetActive(true);
        BindSelectedActivity(currentSelected);
    }

    public void BindSelectedActivity(GameObject go)
    {
        uint id = uint.Parse(go.name);
        Table.ActiveOpen table = Table.ActiveOpen.Get(id);

        // A Rewards value of 0 means no reward rows; otherwise each id gets one row, in order.
        if (table.Rewards != "0")
        {
            activityItems.gameObject.SetActive(true);
            string[] rwds = table.Rewards.Split('|');
            Common.SmartGrid<UIGrid>(activityItems, rwds.Length, activityItems.transform.GetChild(0).gameObject);
            for (int i = 0; i < rwds.Length; i++)
            {
                BindActivityReward(activityItems.transform.GetChild(i).gameObject, int.Parse(rwds[i]));
            }
        }
        else
        {
            activityItems.gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(table.ICON))
        {
            texture.mainTexture = Common.LoadResource(table.ICON, this) as Texture;
            texture.gameObject.SetActive(true);
        }
        else
        {
            texture.gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(table.JUMP))
        {
            button_jump.gameObject.SetActive(true);
            UIEventListener.Get(button_jump.gameObject).onClick = (GameObject o) =>
            {
                // JUMP must name an EScenario member, or Enum.Parse throws when the button is
                // clicked.
                SystemLoader.LoadScenerio((EScenario)System.Enum.Parse(typeof(EScenario), table.JUMP));
            };
        }
        else
        {
            button_jump.gameObject.SetActive(false);
        }

        // Start and end strings are parsed as UTC and shown as local calendar dates.
        DateTime bTime = ActivityManager.GetActivityUTCTime(table.Btime);
        bTime = bTime.ToLocalTime();
        DateTime eTime = ActivityManager.GetActivityUTCTime(table.Etime);
        eTime = eTime.ToLocalTime();
        activityTime.text = string.Format("{0:yyyy/MM/dd} -- {1:yyyy/MM/dd}",bTime, eTime );
        activityDesc.text = table.DESC;
    }

    protected void BindActivityReward(GameObject go, int id)
    {
        go.GetComponent<UIActivityMainRewardItem>().BindReward(id);
    }

    void OnDestroy()
    {
        Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.ActivityInfoUpdated, OnRecvEvent);
    }
}
