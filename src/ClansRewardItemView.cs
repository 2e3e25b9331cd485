/*
 * One tier row of the weekly clan reward list, bound to a ClansWeekReward record, with
 * ClansDetailView as parent. Refresh draws the tier's reward icons and amounts. SetIndex, called
 * with the row index, sets the claim button from how many tiers the clan has reached and how many
 * have been claimed. A tap on the row moves the shared rewardSelect highlight to it.
 */
using UnityEngine;
using Table;

public class ClansRewardItemView : 
    UIScrollItemInterface<Table.ClansWeekReward, ClansDetailView>
{
    public Table.ClansWeekReward data;
    public string iconPrefix = "icon_";
    public UISprite icon;
    public UISprite[] rewards;
    public UILabel[] counts;
    public UIButton ok;
    public UILabel okLabel;
    public UISprite select;
    public int index;

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = OnSelct;
        select.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the parent's previous highlight before storing and showing this row's, so at most one
    /// row stays highlighted.
    /// </summary>
    void OnSelct(GameObject go)
    {
        if(parent.rewardSelect != null)
        {
            parent.rewardSelect.SetActive(false);
        }
        parent.rewardSelect = select.gameObject;
        parent.rewardSelect.SetActive(true);
    }

    void Update()
    {

    }

    public override void Refresh(ClansWeekReward data)
    {
        this.data = data;
        Refresh();
    }

    #region custom
    void Refresh()
    {
        if (data != null)
        {
            // rewards and counts need at least as many slots as GetRewards returns, since both are
            // indexed in step with it.
            System.Collections.Generic.List<ClansWeekReward.TypeValue> re = data.GetRewards();
            for (int i = 0; i < re.Count; i++)
            {
                UISprite spr = rewards[i];
                var v = re[i];
                // Slots the tier leaves empty (type 0) are hidden.
                spr.gameObject.SetActive(v.type != 0);
                spr.spriteName = v.type.ToString();
                counts[i].gameObject.SetActive(v.type != 0);
                counts[i].text = Common.GetResourceValue(re[i].type, re[i].value);
            }


            UIEventListener.Get(ok.gameObject).onClick = OnGetReward;
        }
    }

    private void OnGetReward(GameObject go)
    {

        // A claim is sent only for a member with a positive weekly score, and the row index is
        // sent as the reward number. Anyone else gets an OK-only notice.
        if (DataProxy.Get<ClansInfoModel>().self != null && DataProxy.Get<ClansInfoModel>().self.score > 0)
        {
            Message.ClansGetRewardReq msg = new Message.ClansGetRewardReq();
            msg.reward = index;
            Common.SendNewProto(msg, true,
                false, 254u);
        }
        else
        {
            UIMessageBox.Show(Common.Localized("未对军团做出贡献，无法领取"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
    }
    #endregion
    /// <summary>
    /// Button state per tier. For example, with GetCanRewardCount 3 and CurrentGetRewardCount 1:
    /// index 0 is claimed, 1 is claimable, 2 is reached but disabled as unclaimed, and 3 onward is
    /// not complete. The first row also selects itself, so one tier is highlighted when the list
    /// opens.
    /// </summary>
    public override void SetIndex(int index)
    {
        this.index = index;
        if (index < DataProxy.Get<ClansInfoModel>().GetCanRewardCount())
        {
            if(index == DataProxy.Get<ClansInfoModel>().CurrentGetRewardCount())
            {
                ok.isEnabled = true;
                okLabel.text = Common.Localized("领取");
            }
            else if (index < DataProxy.Get<ClansInfoModel>().CurrentGetRewardCount())
            {
                ok.isEnabled = false;
                okLabel.text = Common.Localized("已领取");
            }
            else
            {
                ok.isEnabled = false;
                okLabel.text = Common.Localized("未领取");
            }
        }
        else
        {
            ok.isEnabled = false;
            okLabel.text = Common.Localized("未完成");
        }

        if (index == 0)
        {
            OnSelct(this.gameObject);
        }
    }
}
