/*
 * Renders one member row of a clan: name, position title, points, online colour and a rank badge
 * taken from the row index. Two static arrays, built on the first Refresh and shared by every row,
 * map positions 1 to 4 (index pos - 1) to a title and to a head-count cap. Position 1 is the
 * highest. When the row has a popup list, the viewer can pick a new position;
 * OnChangePlayerPosition checks the cap, asks for confirmation and sends ClansModifyPosReqRsp. The
 * delete button sends ClansRemoveMemberReq after confirmation.
 */
using UnityEngine;
using Message;
using System;

public class ClansMemberItemView : UIScrollItemInterface<Struct.ClansMember> {
    public static int[] positionNumbers;
    public UISprite rankSprite;
    public UILabel rankLabel;
    public UILabel memberName;
    public UILabel positionName;
    public string prefix = string.Empty;
    public UILabel weekPoint;
    public UILabel totalPoint;
    public UISprite icon;
    public UISprite onlineState;
    public Struct.ClansMember data;
    public static string[] positionNames;
    public UILabel positionList;
    public UIButton buttonList;
    public UIPopupList popupList;
    public GameObject del;
    public GameObject add;
    public GameObject self;

    /// <summary>
    /// Drops the popup's change handlers so OnChangePlayerPosition is not left attached after the
    /// row is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if(popupList)
        popupList.onChange.Clear();
    }

    public override void Refresh(Struct.ClansMember data)
    {
        self.gameObject.SetActive(data.uid == (uint)SysEnv.userID);

        if (positionNumbers == null)
        {
            positionNumbers = new int[4];
            positionNumbers[1 - 1] = (int)2;  //限制军团长数量
            positionNumbers[2 - 1] = SystemConfig.Instance.GetIntFromNumber("ClansZhongShiMaxNum");  //限制中士数量
            positionNumbers[3 - 1] = SystemConfig.Instance.GetIntFromNumber("ClansXiaShiMaxNum"); //限制下士数量
            positionNumbers[4 - 1] = int.MaxValue;  //限制列兵数量
        }

        if (positionNames == null)
        {
            positionNames = new string[4];
            positionNames[1 - 1] = Common.Localized("军士长");
            positionNames[2 - 1] = Common.Localized("中士");
            positionNames[3 - 1] = Common.Localized("下士");
            positionNames[4 - 1] = Common.Localized("列兵");
        }
        this.data = data;
        memberName.text = data.name.ToString();
        // An out-of-range position is only logged, and the title label keeps its previous text.
        if (data.pos <= 0 || data.pos > positionNames.Length)
        {
            Debug.LogError(data.pos);
        }
        else
        {
            positionName.text = positionNames[data.pos - 1];
        }

        weekPoint.text = data.score.ToString();
        totalPoint.text = data.totalScore.ToString();
        // A state of 1 counts as online and shows green; any other value shows grey.
        onlineState.GetComponent<UISprite>().color = data.state == 1 ? Color.green : Color.grey;

        UIEventListener.Get(this.gameObject).onClick = OnClickPlayerInfo;
        if (positionList)
        {
            positionList.text = positionNames[data.pos - 1];
        }
        if (popupList != null)
        {
            popupList.Clear();

            // Offers only positions below the viewer's own, lowest first. With self.pos 2, the
            // loop runs 4 - 2 = 2 times and adds positionNames[3], then positionNames[2]. A viewer
            // at position 1 also gets position 1 appended, which is the only way to hand over
            // leadership.
            for (int i = 0; i < positionNames.Length - DataProxy.Get<ClansInfoModel>().self.pos; i++)
            {
                popupList.AddItem(positionNames[positionNames.Length - i - 1]);
            }
            if (DataProxy.Get<ClansInfoModel>().self.pos == 1)
            {
                popupList.AddItem(positionNames[0]);
            }

            // The handlers are cleared before value is set, so setting the member's current title
            // here cannot run OnChangePlayerPosition; the handler is added back afterwards.
            popupList.onChange.Clear();
            popupList.value = positionNames[data.pos - 1];
            popupList.onChange.Add(new EventDelegate(OnChangePlayerPosition));
            if (buttonList)
            {
                // A smaller pos means a higher rank, so both the picker and the delete button are
                // active only when the viewer outranks this member.
                buttonList.isEnabled = DataProxy.Get<ClansInfoModel>().self.pos < data.pos;
            }
        }
        if (del)
        {
            UIEventListener.Get(del).onClick = OnDeleteMember;
            del.gameObject.SetActive(DataProxy.Get<ClansInfoModel>().self.pos < data.pos);
        }
    }
    private void OnAddFriend(GameObject go)
    {
        FriendChatNetHandle.SendAddFriendReq(data.uid);
    }
    void OnChangePlayerPosition()
    {
        // Turns the chosen title back into a position number: its index in positionNames plus one.
        byte currentPos = (byte)(Array.IndexOf(positionNames, popupList.value) + 1);
        byte posOld = data.pos;
        if (currentPos == posOld)
        {
            return;
        }
        // Refuses the change when the target position already holds its cap and puts the old title
        // back in the label. For example, with a cap of 2 on position 1 and two holders already,
        // any promotion to position 1 stops here.
        if (DataProxy.Get<ClansInfoModel>().GetPositionNumber(currentPos) >= positionNumbers[currentPos - 1])
        {
            UIMessageBox.Show(string.Format(Common.Localized("{0}职务人数已经超过{1}人"), positionNames[currentPos - 1], positionNumbers[currentPos - 1]), () =>
            {
                if (positionList)
                {
                    positionList.text = positionNames[posOld - 1];
                }
            }, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
            return;
        }
        // A larger number is a lower rank, so posOld < currentPos is a demotion. Both branches
        // send the same request on confirm and restore the old title on cancel; they differ only
        // in prompt text.
        if (posOld < currentPos)
        {
            UIMessageBox.Show(string.Format(Common.Localized("是否将{0}降职到{1}军衔"), data.name, positionNames[currentPos - 1]), () =>
                {
                    ClansModifyPosReqRsp msg = new ClansModifyPosReqRsp();
                    msg.pos = currentPos;
                    msg.uid = data.uid;
                    Common.SendNewProto(msg, true,
                        false, 254u);
                }, () =>
                {
                    if (positionList)
                    {
                        positionList.text = positionNames[posOld - 1];
                    }
                });
        }
        else if (posOld > currentPos)
        {
            string message = string.Format(Common.Localized("是否将{0}提升至{1}军衔"), data.name, positionNames[currentPos - 1]);
            // A promotion to position 1 uses a leadership handover prompt instead of the plain
            // promotion prompt.
            if (currentPos == 1)
            {
               message = string.Format(Common.Localized("是否移交{0}军团长职务？"), data.name);
            }
            UIMessageBox.Show(message, () =>
            {
                ClansModifyPosReqRsp msg = new ClansModifyPosReqRsp();
                msg.pos = currentPos;
                msg.uid = data.uid;
                Common.SendNewProto(msg, true,
                    false, 254u);
            }, () =>
            {
                if (positionList)
                {
                    positionList.text = positionNames[posOld - 1];
                }
            });
        }
    }
    private void OnDeleteMember(GameObject go)
    {
        UIMessageBox.Show(string.Format(Common.Localized("确认将{0}移除军团"), data.name), () =>
        {
            ClansRemoveMemberReq msg = new ClansRemoveMemberReq();
            msg.uid = data.uid;
            Common.SendNewProto(msg, true,
                 false, 254u);
        }, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
    }
    /// <summary>
    /// Opens the achievement scenario, passing the uid, the name and the shown clan's id packed
    /// into one parameter string.
    /// </summary>
    void OnClickPlayerInfo(GameObject go)
    {
        
        SystemLoader.LoadScenerio(EScenario.achievement,new Parameters(string.Format("uid={0},name={1},clanID= {2}",
            this.data.uid,
            this.data.name,
            DataProxy.Get<ClansInfoModel>().detailInfo.id)));
    }

    /// <summary>
    /// Rank badge from the grid index: index 0 is rank 1. The first three rows show the sprite
    /// prefix + rank, and the rest show the number as text.
    /// </summary>
    public override void SetIndex(int index)
    {
        int rankIndex = 1 + index;
        rankLabel.text = rankIndex.ToString();
        rankSprite.spriteName = prefix + rankIndex.ToString();
        rankSprite.gameObject.SetActive(index < 3);
        rankLabel.gameObject.SetActive(index >= 3);
    }

    void Update()
    {
    }
}
