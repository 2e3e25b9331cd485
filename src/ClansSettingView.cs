using System.Collections.Generic;
using UnityEngine;
using DortaLix;
using Message;

/// <summary>
/// The clan management screen (scenario clansSettings), opened from the clan detail with
/// "page=1" (members: ranks and removal), "page=2" (settings: flag, notice, how players join) or
/// "page=3" (join requests). Pages are numbered from 1; page i belongs to buttons[i - 1] and
/// pages[i - 1]. Every page is drawn from the clan detail in ClansInfoModel and drawn again when a
/// new detail arrives.
/// </summary>
public class ClansSettingView : UIController
{
    /// <summary>
    /// The content of each page, in the order of buttons.
    /// </summary>
    public GameObject[] pages = new GameObject[0];

    [Header("Members")]
    public UIGrid memberGrid;
    public ClansMemberItemView memberItem;

    [Header("Settings")]
    public UIGrid headGrid;
    public ClansHeadItemView headItem;
    /// <summary>
    /// The selection marker of the flag row that is the clan's flag; a flag row switches it off
    /// when another flag is chosen.
    /// </summary>
    public GameObject currentSelectNormalHead;
    public UIInput notice;
    /// <summary>
    /// On: players must apply and be accepted; off: anyone may join at once.
    /// </summary>
    public UIToggle needApply;
    public GameObject save;

    [Header("Requests")]
    public UIGrid applyGrid;
    public ClansApplyItemView applyItem;
    public UILabel applyCount;

    public override void Awake()
    {
        base.Awake();
        UIEventListener.Get(save).onClick = OnClickSave;
    }

    public override void OnInit(Parameters param)
    {
        int page = 1;
        if (param != null && param["page"] != null)
        {
            page = int.Parse(param["page"]);
        }

        EventManager.Instance.Reg(GameEventType.ClansDetailRsp, this);
        EventManager.Instance.Reg(GameEventType.ClansModifyHeadRsp, this);
        EventManager.Instance.Reg(GameEventType.ClansBuyHeadRsp, this);

        ShowPage(page - 1);

        // The detail of the player's own clan is asked for again when it is missing or is another
        // clan's; the reply draws the page once more.
        ClansInfoModel model = DataProxy.Get<ClansInfoModel>();
        if (model.detailInfo == null || model.detailInfo.id != model.baseInfo.clanID)
        {
            Common.ShowLoading(10);
            ClansDetailReq req = new ClansDetailReq();
            req.id = model.baseInfo.clanID;
            Common.SendNewProto(req, true, false, Global.clanFuncID);
        }
    }

    public override void OnExit()
    {
        EventManager.Instance.UnReg(GameEventType.ClansDetailRsp, this);
        EventManager.Instance.UnReg(GameEventType.ClansModifyHeadRsp, this);
        EventManager.Instance.UnReg(GameEventType.ClansBuyHeadRsp, this);
    }

    public override void OnEvent(DortaLix.Event e)
    {
        if (e.type == GameEventType.ClansDetailRsp)
        {
            ShowPage(index);
        }
        else
        {
            RefreshHeads();
        }
    }

    public override void OnSelectPage(GameObject go)
    {
        base.OnSelectPage(go);
        ShowPage(index);
    }

    /// <summary>
    /// Shows page i (0-based) alone and draws it; an index outside the pages shows the first.
    /// </summary>
    public void ShowPage(int i)
    {
        if (i < 0 || i > 2)
        {
            i = 0;
        }
        index = i;
        for (int p = 0; p < pages.Length; p++)
        {
            pages[p].SetActive(p == i);
        }

        if (DataProxy.Get<ClansInfoModel>().detailInfo == null)
        {
            return;
        }
        switch (i)
        {
            case 0:
                RefreshMembers();
                RedPointManager.Trigger(RedPointModule.clan_member, false);
                break;
            case 1:
                RefreshSettings();
                RedPointManager.Trigger(RedPointModule.clan_setting, false);
                break;
            case 2:
                RefreshApplys();
                RedPointManager.Trigger(RedPointModule.clan_apply, false);
                break;
        }
    }

    void RefreshMembers()
    {
        ClansInfoModel model = DataProxy.Get<ClansInfoModel>();
        model.Sort();
        UIController.Refresh<ClansMemberItemView, Struct.ClansMember>(memberGrid, model.detailInfo.members, memberItem, this);
    }

    void RefreshSettings()
    {
        ClansDetailRsp info = DataProxy.Get<ClansInfoModel>().detailInfo;
        notice.value = info.notice.ToString();
        needApply.value = info.joinType != (byte)ClansInfoModel.ClanApplyType.Any;
        RefreshHeads();
    }

    /// <summary>
    /// Lists the flags the clan holds, the current one first if the list lacks it, and marks the
    /// current one.
    /// </summary>
    void RefreshHeads()
    {
        ClansDetailRsp info = DataProxy.Get<ClansInfoModel>().detailInfo;
        if (info == null)
        {
            return;
        }
        List<int> heads = new List<int>(info.heads);
        if (!heads.Contains(info.head))
        {
            heads.Insert(0, info.head);
        }

        UIController.Refresh<ClansHeadItemView, int>(headGrid, heads, headItem, this);
        currentSelectNormalHead = null;
        foreach (Transform child in headGrid.GetChildList())
        {
            ClansHeadItemView row = child.GetComponent<ClansHeadItemView>();
            if (row != null && child.gameObject.activeSelf && row.id == info.head)
            {
                currentSelectNormalHead = row.select.gameObject;
            }
        }
    }

    void RefreshApplys()
    {
        List<Struct.ClansApply> applys = DataProxy.Get<ClansInfoModel>().detailInfo.applys;
        UIController.Refresh<ClansApplyItemView, Struct.ClansApply>(applyGrid, applys, applyItem, this);
        applyCount.text = applys.Count.ToString();
    }

    /// <summary>
    /// Sends the notice and the join rule; the name and tag go along unchanged.
    /// </summary>
    void OnClickSave(GameObject go)
    {
        ClansDetailRsp info = DataProxy.Get<ClansInfoModel>().detailInfo;
        if (info == null)
        {
            return;
        }
        ClansModifyInfoReq req = new ClansModifyInfoReq();
        req.name.CopyData(info.name.ToString());
        req.shortName.CopyData(info.shortName.ToString());
        req.notice.CopyData(notice.value);
        req.joinType = (byte)(needApply.value ? ClansInfoModel.ClanApplyType.Need : ClansInfoModel.ClanApplyType.Any);
        Common.SendNewProto(req, true, false, Global.clanFuncID);
    }
}
