using UnityEngine;
using DortaLix;
using Message;

/// <summary>
/// The clan list (scenario clans), the clans tab of a player without a clan: the clans a search by
/// name finds (an empty name when the screen opens), rows of ClansItemView that apply to join or ask
/// for a clan's detail, and the form that creates a clan. A clan's detail, when it comes, opens the
/// detail screen for that clan; the player's own clan (created, or joined) opens the detail screen
/// for it.
/// </summary>
public class ClansView : UIController
{
    [Header("List")]
    public UIGrid grid;
    public ClansItemView item;
    public UIInput searchName;
    public GameObject searchBtn;

    [Header("Create")]
    public UIInput clansName;
    public UIInput clansShortName;
    /// <summary>
    /// On: players must apply and be accepted; off: anyone may join at once.
    /// </summary>
    public UIToggle needApply;
    public GameObject createBtn;
    // The texts of ClansCreateRsp's codes 1 to 7, as ClansNetHandle's MessageErrorCode names them.
    static readonly string[] createErrors = { "军团名称长度不符", "军团简称长度不符", "军团名称已存在", "军团公告过长", "军团类型错误", "军团名称含有敏感词", "军团简称含有敏感词" };

    public override void Awake()
    {
        base.Awake();
        UIEventListener.Get(searchBtn).onClick = OnClickSearch;
        UIEventListener.Get(createBtn).onClick = OnClickCreate;
    }

    public override void OnInit(Parameters param)
    {
        EventManager.Instance.Reg(GameEventType.ClansSearchRsp, this);
        EventManager.Instance.Reg(GameEventType.ClansDetailRsp, this);
        EventManager.Instance.Reg(GameEventType.ClansCreateRsp, this);
        EventManager.Instance.Reg(GameEventType.PlayerClanBaseInfo, this);

        Search(string.Empty);
    }

    public override void OnExit()
    {
        EventManager.Instance.UnReg(GameEventType.ClansSearchRsp, this);
        EventManager.Instance.UnReg(GameEventType.ClansDetailRsp, this);
        EventManager.Instance.UnReg(GameEventType.ClansCreateRsp, this);
        EventManager.Instance.UnReg(GameEventType.PlayerClanBaseInfo, this);
    }

    public override void OnEvent(DortaLix.Event e)
    {
        if (e.type == GameEventType.ClansSearchRsp)
        {
            Common.HideLoading();
            UIController.Refresh<ClansItemView, Struct.ClansBriefInfo>(grid, DataProxy.Get<ClansSearchModel>().info, item, this);
        }
        else if (e.type == GameEventType.ClansDetailRsp)
        {
            // The detail a row asked for.
            SystemLoader.LoadScenerio(EScenario.clansDetail, new Parameters("clanID=" + DataProxy.Get<ClansInfoModel>().detailInfo.id));
        }
        else if (e.type == GameEventType.ClansCreateRsp)
        {
            byte code = (byte)e.args[0];
            if (code != 0)
            {
                UIMessageBox.Show(code <= createErrors.Length ? createErrors[code - 1] : code.ToString(), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            }
        }
        else if (e.type == GameEventType.PlayerClanBaseInfo)
        {
            if (DataProxy.Get<ClansInfoModel>().exsit)
            {
                SystemLoader.LoadScenerio(EScenario.clansDetail);
            }
        }
    }

    void Search(string name)
    {
        Common.ShowLoading(10);
        ClansSearchReq req = new ClansSearchReq();
        req.name.CopyData(name);
        Common.SendNewProto(req, true, false, 254u);
    }

    void OnClickSearch(GameObject go)
    {
        Search(searchName.value);
    }

    void OnClickCreate(GameObject go)
    {
        ClansCreateReq req = new ClansCreateReq();
        req.name.CopyData(clansName.value);
        req.shortName.CopyData(clansShortName.value);
        req.joinType = (byte)(needApply.value ? ClansInfoModel.ClanApplyType.Need : ClansInfoModel.ClanApplyType.Any);
        Common.SendNewProto(req, true, false, 254u);
    }
}
