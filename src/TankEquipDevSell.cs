using UnityEngine;
using DortaLix;
using DataWrapper;

/// <summary>
/// The tank detail panel ("UI/TankEquip/TankEquipDevSell") that UIPlayerBasicProp.OnViewTankDetail
/// opens, and opens again with new values: tankID is the tank shown, preLoadType who asked (1 the
/// garage, 2 the research tree, 3 the shop). It holds the module page (TankEquipView) and the page
/// that researches or buys the tank; the shop opens on the latter for a tank the player lacks,
/// the others on the module page, and gotoDevSell switches to it from there.
/// </summary>
public class TankEquipDevSell : MonoBehaviour
{
    public static int preLoadType;
    public static int tankID;

    static TankEquipDevSell instance;

    public UILabel tankName;
    public UITexture tankIcon;
    public GameObject close;

    public TankEquipView equipView;

    [Header("Research / buy")]
    public GameObject devSellPage;
    public UILabel cost;
    public GameObject action;
    public UILabel actionLabel;

    void Awake()
    {
        instance = this;
        UIEventListener.Get(close).onClick = OnClickClose;
        UIEventListener.Get(action).onClick = OnClickAction;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.TankListUpdateRsp, OnTankListUpdate);
        Message.Proto.delegate_TankDevListRsp += OnTankDevList;
        Show();
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankListUpdateRsp, OnTankListUpdate);
        Message.Proto.delegate_TankDevListRsp -= OnTankDevList;
    }

    /// <summary>
    /// Turns the open panel to its research / buy page; used when a module action needs the tank
    /// itself first.
    /// </summary>
    public static void gotoDevSell()
    {
        if (instance != null)
        {
            instance.ShowDevSell();
        }
    }

    /// <summary>
    /// Shows tank tankID, owned or not, on the page its opener asks for.
    /// </summary>
    void Show()
    {
        PlayerTank tank = Player.instance.FindTank(tankID);
        if (tank == null)
        {
            tank = new PlayerTank(tankID);
        }
        TankEquipView.tank = tank;

        tankName.text = tank.data.Name;
        tankIcon.mainTexture = Common.LoadResource("TankIcons/" + tankID, this) as Texture;

        if (preLoadType == 3 && !tank.have)
        {
            ShowDevSell();
        }
        else
        {
            equipView.gameObject.SetActive(true);
            devSellPage.SetActive(false);
            equipView.Refresh();
        }
    }

    /// <summary>
    /// A tank that arrived may be the one shown: it is shown again as owned.
    /// </summary>
    void OnTankListUpdate(GameEventType type, object[] args)
    {
        Show();
    }

    /// <summary>
    /// A tank researched may be the one on the research / buy page: the page offers its buy.
    /// </summary>
    void OnTankDevList(Message.TankDevListRsp p)
    {
        if (devSellPage.activeSelf)
        {
            ShowDevSell();
        }
    }

    void ShowDevSell()
    {
        equipView.gameObject.SetActive(false);
        devSellPage.SetActive(true);

        Table.TankTree tree = Table.TankTree.FindTreeByTank((uint)tankID);
        UIButton button = action.GetComponent<UIButton>();
        button.isEnabled = !TankEquipView.tank.have && tree != null;
        if (TankEquipView.tank.have)
        {
            actionLabel.text = Common.Localized("已拥有");
            cost.text = string.Empty;
        }
        else if (tree == null)
        {
            // A tank outside the tree can be neither researched nor bought.
            actionLabel.text = Common.Localized("研发");
            cost.text = string.Empty;
        }
        else if (tree.GoldCost != 0)
        {
            actionLabel.text = Common.Localized("购买");
            cost.text = tree.GoldCost.ToString();
        }
        else if (DataProxy.Get<TankResearchModel>().isUnLock(tree))
        {
            actionLabel.text = Common.Localized("购买");
            cost.text = tree.CoinCost.ToString();
        }
        else
        {
            actionLabel.text = Common.Localized("研发");
            cost.text = tree.ExpCost.ToString();
        }
    }

    /// <summary>
    /// A gold tank is bought with gold; a researched tank with coins, given a free garage slot;
    /// any other is researched with experience once its prerequisite is researched.
    /// </summary>
    void OnClickAction(GameObject go)
    {
        Table.TankTree tree = Table.TankTree.FindTreeByTank((uint)tankID);
        if (TankEquipView.tank.have || tree == null)
        {
            return;
        }

        TankResearchModel model = DataProxy.Get<TankResearchModel>();
        if (tree.GoldCost != 0)
        {
            UIAlert.UseGold(tree.GoldCost, () =>
            {
                UnLockTankHandler.SendUnLockTankReq((uint)TankResearch.BUY_TYPE.Buy, tree.TankID);
            });
        }
        else if (model.isUnLock(tree))
        {
            if (Player.instance.remainParking <= 0)
            {
                UIMessageBox.Show(Common.Localized("车位不足，是否购买车位？"), () =>
                {
                    SystemLoader.LoadScenerio(EScenario.buyParking);
                });
                return;
            }
            UIAlert.UseCoin(tree.CoinCost, () =>
            {
                UnLockTankHandler.SendUnLockTankReq((uint)TankResearch.BUY_TYPE.Buy, tree.TankID);
            });
        }
        else if (!model.IsFrontTankFinish(tree))
        {
            UIMessageBox.ShowTip(Common.Localized("请先研发前置坦克"));
        }
        else if (!model.isEnoughExp(tree))
        {
            UIMessageBox.ShowTip(Common.Localized("坦克研发经验不足"));
        }
        else
        {
            UnLockTankHandler.SendUnLockTankReq((uint)TankResearch.BUY_TYPE.Unlock, tree.TankID);
        }
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
