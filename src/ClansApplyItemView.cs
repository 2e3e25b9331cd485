/*
 * Fills one row of a clan's pending-application list from a ClansApply record and wires its two
 * buttons to send agree or refuse requests for that applicant's uid to the server. The row keeps
 * the record so the click handlers can read it later.
 */
using UnityEngine;

public class ClansApplyItemView : UIScrollItemInterface<Struct.ClansApply>
{
    public UILabel namePlayer;
    public UILabel zhanghao;
    public UISprite icon;
    public UILabel time;
    public GameObject yes;
    public GameObject no;

    public Struct.ClansApply data;

    public override void Refresh(Struct.ClansApply data)
    {
        this.data = data;
        namePlayer.text = data.name.ToString();
        zhanghao.text = Common.Localized("标准账号");
        icon.spriteName = "0001";
        time.text = string.Format("{0:yyyy.MM.dd}", Common.StampToDateTime(data.time));
        // Assigning onClick replaces any earlier handler, so refreshing a recycled row never
        // stacks clicks.
        UIEventListener.Get(yes).onClick = OnClickYes;
        UIEventListener.Get(no).onClick = OnClickNo;
    }

    void OnClickNo(GameObject go)
    {
        Message.ClansRefuseJoinReqRsp req = new Message.ClansRefuseJoinReqRsp();
        req.uid = data.uid;
        req.clanName = DataProxy.Get<ClansInfoModel>().baseInfo.name;
        Common.SendNewProto(req);
    }

    void OnClickYes(GameObject go)
    {
        Message.ClansAgreeJoinReq req = new Message.ClansAgreeJoinReq();
        req.uid = data.uid;
        Common.SendNewProto(req);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
