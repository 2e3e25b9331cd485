/*
 * Shows the seven-day login screen from ActivityManager's unpacked state. Awake binds each day's
 * label and first reward from ActiveSevenLogin rows 1 to 7. It then binds day states, click
 * handlers and the extra rewards from row 7, and registers for ActivityDataUpdated. After that,
 * only the day states are rebound. Clicking an available day sends its row ID as the day in a
 * seven-day claim request.
 */
using UnityEngine;

public class UIActivitySevenDays : MonoBehaviour, GameEventHandle
{
    protected UIGrid grid;
    protected UIObjectMap[] items;
    protected UIObjectMap uimap; //任务的场景信息 信息

    protected UIGrid extraGrid; // 额外奖励

    enum State
    {
        UnAvailable = 0,  //未开放状态
        Available,     //当日开放的状态
        Got,           //已领取
    }

    void Awake()
    {
        uimap = gameObject.GetComponent<UIObjectMap>();
        grid = uimap.Get("grid").GetComponent<UIGrid>();
        extraGrid = uimap.Get("extraGrid").GetComponent<UIGrid>();
        // Each UIObjectMap under the grid becomes an item in child order, read as days 1 onward.
        // There must be no more than the seven entries of sevenDayLoginState.
        items = grid.GetComponentsInChildren<UIObjectMap>();

        //UI绑定的TableData
        Reg();
        BindTableData();
        BindState();
        BindButtons();
        BindExtra();
    }

    void BindExtra()
    {
        // Extra rewards come from reward types 2 to 5 of the day-7 row, while type 1 is shown on
        // the day-7 item itself.
        Table.ActiveSevenLogin tableInfo = Table.ActiveSevenLogin.Get(7);
        // Every slot is hidden first so only rewards with a positive type reappear, in slots 0 to
        // 3.
        for(int i=0;i<extraGrid.transform.childCount;i++)
        {
            extraGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (tableInfo.RewardType2 > 0)
        {
            BindExtraItem(0, tableInfo.RewardType2, tableInfo.RewardValue2);
        }
        if (tableInfo.RewardType3 > 0)
        {
            BindExtraItem(1, tableInfo.RewardType3, tableInfo.RewardValue3);
        }
        if (tableInfo.RewardType4 > 0)
        {
            BindExtraItem(2, tableInfo.RewardType4, tableInfo.RewardValue4);
        }
        if (tableInfo.RewardType5 > 0)
        {
            BindExtraItem(3, tableInfo.RewardType5, tableInfo.RewardValue5);
        }
        extraGrid.Reposition();
    }

    void BindExtraItem(int i,uint type,uint val)
    {
        Transform tf = extraGrid.transform.GetChild(i);
        UISprite icon = tf.FindChild("Icon").GetComponent<UISprite>();
        icon.spriteName = type.ToString();
        Common.SnapSpriteSize(icon);
        tf.FindChild("Value").GetComponent<UILabel>().text = val.ToString();
        tf.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        UnReg();
        // Pairs with the LoadResource calls that pass this component in BindTableData.
        ResManager.RemoveUser(this);
    }

    void Reg()
    {
        Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.ActivityDataUpdated, OnGameEvent);
    }

    void UnReg()
    {
        Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.ActivityDataUpdated, OnGameEvent);
    }

    /// <summary>
    /// 绑定状态 刚开始初始化时调用的方法
    /// </summary>
    void BindState()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // A claimed day is Got whatever the current day; otherwise days after the current one
            // are locked. With sevenDayDay 3 and flags 1,0,0,0,0,0,0, day 1 is Got, days 2 and 3
            // are Available, and days 4 to 7 are UnAvailable.
            int state = ActivityManager.sevenDayLoginState[i];

            if (state == 1)
            {
                BindState(items[i], State.Got);
            }
            else
            {
                if (i + 1 > ActivityManager.sevenDayDay)
                {
                    BindState(items[i], State.UnAvailable);
                }
                else
                {
                    BindState(items[i], State.Available);
                }
            }
        }
    }

    void BindState(UIObjectMap obj, State st)
    {
        obj.Get("stateAvailable").SetActive(false);
        obj.Get("stateUnAvailable").SetActive(false);
        obj.Get("stateGot").SetActive(false);
        switch (st)
        {
            case State.Available:
                obj.Get("stateAvailable").SetActive(true);
                // The collider decides whether the item takes clicks, and only Available leaves it
                // enabled.
                obj.GetComponent<Collider>().enabled = true;
                break;
            case State.Got:
                obj.Get("stateGot").SetActive(true);
                obj.GetComponent<Collider>().enabled = false;
                break;
            case State.UnAvailable:
                obj.Get("stateUnAvailable").SetActive(true);
                obj.GetComponent<Collider>().enabled = false;
                break;
            default:
                break;
        }
    }

    //按钮响应
    void BindButtons()
    {
        // Handlers are attached only here in Awake and only for days up to the current one. Later
        // days stay unclickable through their disabled collider.
        for (int i = 0; i < ActivityManager.sevenDayDay; i++)
        {
            UIEventListener.Get(items[i].gameObject).onClick = OnClickItem;
        }
  
    }

    void OnClickItem(GameObject go)
    {
        //发送请求包 领取奖励
        Common.ShowLoading(1f);
        // BindTableData set the item name to the row ID, which must fit in a byte.
        ActivityManager.SendSevenDayReq(byte.Parse(go.name));
    }

    //把相关的信息绑定到UI上
    protected void BindTableData()
    {
        Table.ActiveSevenLogin tableInfo = null;
        UIObjectMap itemUI = null;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.GetComponent<UIObjectMap>().Get("day").GetComponent<UILabel>().text = (i + 1).ToString();
            tableInfo = Table.ActiveSevenLogin.Get((uint)(i + 1));
            // OnClickItem sends this row ID back as the day.
            items[i].gameObject.name = tableInfo.ID.ToString();

            //显示图标
            itemUI = items[i];
            UISprite icon = itemUI.Get("icon").GetComponent<UISprite>();
            UITexture tankIcon = itemUI.Get("tankIcon").GetComponent<UITexture>();
            UILabel label = itemUI.Get("info").GetComponent<UILabel>();
            // Types 1 to 5 use a sprite named by the type number, and 100 loads a tank texture.
            // Any other type leaves both icons as they were.
            switch (tableInfo.RewardType1)
            {
                case 1: //金币
                case 2: //钻石
                case 3: //行动力
                case 4: //VIP时间
                case 5: //技能书
                    icon.alpha = 1;
                    tankIcon.alpha = 0;
                    icon.spriteName = tableInfo.RewardType1.ToString();
                    break;
                case 100: //坦克
                    icon.alpha = 0;
                    tankIcon.alpha = 1;
                    tankIcon.mainTexture = Common.LoadResource("TankIcons/" + tableInfo.RewardValue1, this) as Texture;
                    break;
            }

            // The label starts with the resource name and appends a count, a VIP time or the tank
            // name, depending on type.
            string s = Common.GetResourceName(tableInfo.RewardType1);
            switch (tableInfo.RewardType1)
            {
                case 1:
                case 2:
                case 3:
                case 5:
                    s += " x " + tableInfo.RewardValue1.ToString();
                    break;
                case 4:
                    s += Common.GetVIPTime(tableInfo.RewardValue1);
                    break;
                case 100:
                    s += (" " + Table.Tank.Get(tableInfo.RewardValue1).Name);
                    break;
                default:
                    break;
            }
            label.text = s;
        }

    }

    public void OnGameEvent(GameEventType ev, object[] args)
    {
        // Only day states are rebound on update; table data, handlers and extras stay as Awake
        // bound them.
        BindState();
    }
}
