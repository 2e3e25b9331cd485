using UnityEngine;
using Message;

/// <summary>
/// One row of the clan board: place, flag, name and tag, members and score. A click asks for the
/// clan's detail; UIRankWin opens the clan screen when the detail arrives.
/// </summary>
public class UIRankClanItemView : UIScrollItemInterface<Struct.ClansRankInfo>
{
    public UISprite rankSprite;
    public UILabel rankLabel;
    public UISprite flag;
    public UILabel clansName;
    public UILabel clansShortName;
    public UILabel memberCount;
    public UILabel score;
    /// <summary>
    /// Shown on the row of the local player's own clan.
    /// </summary>
    public GameObject self;
    /// <summary>
    /// Prefix of the medal sprites of the first three places.
    /// </summary>
    public string prefix = string.Empty;

    public Struct.ClansRankInfo data;

    public override void Refresh(Struct.ClansRankInfo data)
    {
        this.data = data;
        flag.spriteName = data.head.ToString();
        clansName.text = data.name.ToString();
        clansShortName.text = string.Format("[{0}]", data.shortName);
        memberCount.text = string.Format("{0}/{1}", data.CurPlayer, data.maxPlayer);
        score.text = data.score.ToString();
        ClansInfoModel model = DataProxy.Get<ClansInfoModel>();
        self.SetActive(model.exsit && model.baseInfo.clanID == data.id);
        UIEventListener.Get(gameObject).onClick = OnClickClan;
    }

    /// <summary>
    /// index is 0-based: the first three places show a medal sprite, the others the number.
    /// </summary>
    public override void SetIndex(int index)
    {
        int place = index + 1;
        rankLabel.text = place.ToString();
        rankSprite.spriteName = prefix + place.ToString();
        rankSprite.gameObject.SetActive(index < 3);
        rankLabel.gameObject.SetActive(index >= 3);
    }

    void OnClickClan(GameObject go)
    {
        Common.ShowLoading(10);
        ClansDetailReq msg = new ClansDetailReq();
        msg.id = data.id;
        Common.SendNewProto(msg, true, false, Global.clanFuncID);
    }
}
