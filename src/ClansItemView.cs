/*
 * One row in a list of clans, bound to a ClansBriefInfo. It shows the flag, names, weekly and
 * total points and member count. Tapping the background sends a detail request behind a loading
 * overlay, and the apply button sends a join request.
 */
using UnityEngine;
using Message;
using Struct;

public class ClansItemView : UIScrollItemInterface<Struct.ClansBriefInfo>
{
    public UISprite flag;
    public UILabel clansName;
    public UILabel clansShortName;
    public UILabel memberCount;
    public UILabel pointTotal;
    public UILabel pointWeek;
    public GameObject apply;
    public UILabel applyText;
    public UISprite bg;
    private Struct.ClansBriefInfo data;
    public override void Refresh(Struct.ClansBriefInfo p)
    {
        this.data = p;
        flag.spriteName = p.head.ToString();

        clansName.text = p.name.ToString();
        clansShortName.text = string.Format("[{0}]", p.shortName);

        pointTotal.text = p.totalScore.ToString();
        pointWeek.text = p.score.ToString();
        memberCount.text = string.Format("{0}/{1}", p.CurPlayer, p.maxPlayer);
        // Any join type other than Any labels the button as an application rather than a direct
        // join.
        applyText.text = p.joinType != (byte)ClansInfoModel.ClanApplyType.Any ? Common.Localized("申请") : Common.Localized("加入");

        UIEventListener.Get(apply).onClick = OnClickApply;
        UIEventListener.Get(bg.gameObject).onClick = OnClickClanDetail;
        
        // The button is re-enabled on every Refresh, so a row refreshed with new data can be
        // tapped again even if an earlier apply disabled it.
        apply.GetComponent<UIButton>().isEnabled = true;
    }

    /// <summary>
    /// Only sends ClansDetailReq behind a loading overlay; nothing in this method opens a view.
    /// </summary>
    private void OnClickClanDetail(GameObject go)
    {
        Common.ShowLoading(10);
        ClansDetailReq msg = new ClansDetailReq();
        int id = data.id;
        msg.id = id;
        Common.SendNewProto(msg, true,
            false, 254u);

    }

    /// <summary>
    /// Sends the join request for this row's clan, then shows the applied text and disables the
    /// button so this row cannot send it twice.
    /// </summary>
    private void OnClickApply(GameObject go)
    {
        ClansApplyJoinReqRsp msg = new ClansApplyJoinReqRsp();
        msg.id = data.id;
        Common.SendNewProto(msg, true,
            false, 254u);
        applyText.text = Common.Localized("已经申请");
        apply.GetComponent<UIButton>().isEnabled = false;
    }
}
