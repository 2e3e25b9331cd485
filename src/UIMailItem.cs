/*
 * Draws one mail row and, when the row is selected, fills the shared detail pane of
 * UIMail.instance. Set stores the mail and shows its age, title and attachment icon. Selecting the
 * row marks the mail viewed, shows its content, builds the reward grid and sets up the claim
 * button. The claim sends a reward request, and its response brings UIMail back through MAIL_GET
 * to UpdatePickState and UpdateAlert.
 */
using Message;
using UnityEngine;

public class UIMailItem : MonoBehaviour
{
    public UISprite attachment;
    public UILabel title;
    public UILabel time;
    public UISprite selected;
    public UISprite alert;
    public Struct.MailInfo inf;
    bool hasReward = false;

    public void Set(Struct.MailInfo inf)
    {
        this.inf = inf;
        time.text = MailManager.GetMailDate(inf);
        title.text = inf.title.ToString();
        hasReward = (inf.reward.Count > 0);
        if (hasReward)
        {
            attachment.alpha = 1.0f;
        }
        else
        {
            attachment.alpha = 0;
        }

        selected.gameObject.SetActive(false);
        UpdateAlert();
    }

    public void UpdateAlert()
    {
        // The attachment icon shows only while rewards are unclaimed, and the alert dot only while
        // the mail is still Received.
        attachment.alpha = (hasReward && inf.state != (byte)Struct.MailInfo.State.PickedOff) ? 1.0f : 0;
        alert.alpha = (inf.state == (byte)Struct.MailInfo.State.Received) ? 1.0f : 0;
    }

    public void Select(bool b)
    {
        if (b)
        {
            selected.gameObject.SetActive(true);
            OnSelected();
        }
        else
        {
            selected.gameObject.SetActive(false);
        }
    }

    void AddItemToGrid(GameObject go, uint type, uint count)
    {
        go.SetActive(true);
        // VIP-time rewards have their amount formatted by Common.GetVIPTime; other amounts appear
        // as plain numbers.
        if (type == (uint)(Struct.AwardType.VIP_TIME))
        {
            go.transform.FindChild("Num").GetComponent<UILabel>().text = Common.GetVIPTime(count);
        }
        else
        {
            go.transform.FindChild("Num").GetComponent<UILabel>().text = count.ToString();
        }

        // For tank rewards the value is the tank id: it picks the icon texture under TankIcons and
        // replaces the amount label with the tank's name.
        if (type == (uint)Struct.AwardType.TANK)
        {
            UITexture tank = go.transform.FindChild("Tank").GetComponent<UITexture>();
            tank.gameObject.SetActive(true);
            tank.mainTexture = ResManager.Load("TankIcons/" + count, this, ObjectState.State.Normal) as Texture;
            go.transform.FindChild("Icon").gameObject.SetActive(false);
            go.transform.FindChild("Num").GetComponent<UILabel>().text = Table.Tank.Get(count).Name;
        }
        else
        {
            UISprite icon = go.transform.FindChild("Icon").GetComponent<UISprite>();
            // Other rewards use the numeric reward type as their sprite name.
            icon.spriteName = type.ToString();
            icon.gameObject.SetActive(true);
            Common.SnapSpriteSize(icon);
            go.transform.FindChild("Tank").gameObject.SetActive(false);
        }

        Common.AddToParent(go.transform, UIMail.instance.mailRewardGrid.transform);
    }

    void OnSelected()
    {
        // Marks the mail Viewed before UpdateAlert runs below, so the alert dot disappears as soon
        // as the mail is opened.
        MailManager.OnMailRead(inf);

        UIMail.instance.detail.alpha = 1;
        UIMail.instance.mailContent.text = inf.content.ToString();


        if (hasReward)
        {
            UIMail.instance.itemList.alpha = 1;
            Common.SmartGrid(UIMail.instance.mailRewardGrid, inf.reward.Count, UIMail.instance.mailRewardItem);
            // Stops at the shorter of the reward list and the grid's children; entries of type 0
            // are left unfilled.
            for (int i = 0; i < inf.reward.Count && i < UIMail.instance.mailRewardGrid.transform.childCount; i++)
            {
                if (inf.reward[i].type != 0)
                {
                    AddItemToGrid(UIMail.instance.mailRewardGrid.transform.GetChild(i).gameObject, (uint)inf.reward[i].type, (uint)inf.reward[i].value);
                }
            }
            UIMail.instance.mailRewardGrid.Reposition();

            UpdatePickState();
        }
        else
        {
            UIMail.instance.btn_pickOne.SetActive(false);
            UIMail.instance.itemList.alpha = 0;

            UpdateAlert();
        }
    }

    public void UpdatePickState()
    {
        if (!hasReward)
        {
            UIMail.instance.btn_pickOne.SetActive(false);
            UpdateAlert();
            return;
        }

        // Unclaimed rewards bind the button to OnPickItem at full opacity. Claimed ones clear the
        // handler and show a claimed label at half opacity, and the button stays visible.
        if (inf.state != (byte)Struct.MailInfo.State.PickedOff)
        {
            // 可以领取

            UIEventListener.Get(UIMail.instance.btn_pickOne).onClick = OnPickItem;
            UIMail.instance.btn_pickOne.transform.FindChild("Label").GetComponent<UILabel>().text = Common.Localized("领取");
            UIMail.instance.btn_pickOne.GetComponent<UISprite>().alpha = 1f;
            UIMail.instance.btn_pickOne.SetActive(true);
        }
        else
        {
            // 已经领取
            UIEventListener.Get(UIMail.instance.btn_pickOne).onClick = null;
            UIMail.instance.btn_pickOne.transform.FindChild("Label").GetComponent<UILabel>().text = Common.Localized("已领取");
            UIMail.instance.btn_pickOne.GetComponent<UISprite>().alpha = 0.5f;
            UIMail.instance.btn_pickOne.SetActive(true);
        }

        UpdateAlert();
    }

    private void OnPickItem(GameObject go)
    {
        // MailManager shows a loading indicator until the reward response marks this mail
        // PickedOff.
        MailManager.SendMailReward(inf.id);
    }

}
