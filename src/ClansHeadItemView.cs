/*
 * One selectable clan-head icon in the settings list. A tap moves the highlight kept in
 * parent.currentSelectNormalHead to this item and sends a head-change request carrying the id as a
 * byte.
 */
using UnityEngine;
using Message;

public class ClansHeadItemView : UIScrollItemInterface<int, ClansSettingView>
{
    public UISprite icon;
    public UISprite select;
    public int id;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnChangeHead(GameObject go)
    {
        if (parent.currentSelectNormalHead)
        {
            parent.currentSelectNormalHead.gameObject.SetActive(false);

        }
        parent.currentSelectNormalHead = select.gameObject;
        parent.currentSelectNormalHead.gameObject.SetActive(true);
        ClansModifyHeadReqRsp msg = new ClansModifyHeadReqRsp();
        msg.head = (byte)id;
        Common.SendNewProto(msg, true,
            false, 254u);
    }
    /// <summary>
    /// Marks the item whose id equals the clan's current head in baseInfo, so the head in use is
    /// highlighted on first render.
    /// </summary>
    public override void Refresh(int id)
    {
        this.id = id;
        UIEventListener.Get(icon.gameObject).onClick = OnChangeHead;
        icon.spriteName = id.ToString();
        select.gameObject.SetActive(id == DataProxy.Get<ClansInfoModel>().baseInfo.head);
    }
}
