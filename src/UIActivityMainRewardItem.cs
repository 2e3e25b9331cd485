/*
 * Shows one activity reward row: its description, progress toward the table's target, a claim
 * button and up to four reward icons. The button's label and handler follow the state in
 * ActivityManager.activityRewards. Clicking a claimable row sends an ActiveRewardReq for the bound
 * id.
 */
using UnityEngine;

public class UIActivityMainRewardItem : MonoBehaviour
{
    public UIGrid grid;
    public UISprite progressSprite;
    public UILabel progressLabel;
    public UILabel rewardDesc;
    public GameObject button;

    protected int rewardID;
 
    public void BindReward(int id)
    {
        rewardID = id;
        Table.ActiveRewards table = Table.ActiveRewards.Get((uint)id);
        rewardDesc.text = table.DESC;

        float val = 0;
        if (ActivityManager.activityRewards.ContainsKey(id))
        {
            int progress = ActivityManager.activityRewards[id].key;
            uint progressMax = table.Num;
            progressLabel.text = string.Format("{0}/{1}", progress, progressMax);
            // For example, progress 3 with Num 10 fills 0.3. A Num of 0 makes the float division
            // give Infinity, or NaN for 0/0, rather than throw.
            val = (progress / (float)progressMax);
        }
        else
        {
            progressLabel.text = string.Format("0/{0}", table.Num);
        }
        progressSprite.fillAmount = val;

        // A missing entry shows not open and 2 shows claimed. 1 is the only clickable state; any
        // other value shows the claim text in grey.
        if (!ActivityManager.activityRewards.ContainsKey(id))
        {
            button.GetComponentInChildren<UILabel>().text = Common.Localized("未开放");
            button.GetComponentInChildren<UILabel>().color = Color.white;
            UIEventListener.Get(button).onClick = null;
        }
        else if (ActivityManager.activityRewards[id].value == 2)
        {
            button.GetComponentInChildren<UILabel>().text = Common.Localized("已领取");
            button.GetComponentInChildren<UILabel>().color = Color.white;
            UIEventListener.Get(button).onClick = null;
        }
        else if (ActivityManager.activityRewards[id].value == 1)
        {
            button.GetComponentInChildren<UILabel>().text = Common.Localized("领取");
            button.GetComponentInChildren<UILabel>().color = Color.white;
            // The handler reads the rewardID field at click time, so it sends the id from the
            // latest BindReward call.
            UIEventListener.Get(button).onClick = (GameObject go) =>
            {
                Message.ActiveRewardReq req = new Message.ActiveRewardReq();
                req.id = rewardID;
               
                Common.ShowLoading(0.5f);
                Common.SendNewProto(req, true, false);
            };
        }
        else
        {
            button.GetComponentInChildren<UILabel>().text = Common.Localized("领取");
            button.GetComponentInChildren<UILabel>().color = Color.grey;
            UIEventListener.Get(button).onClick = null;
        }

        //奖励上Items的实例化
        for (int i = 0; i < 4; i++)
        {
            // All four slots are shown first, so a slot hidden by an earlier binding comes back.
            // The grid needs at least four children.
            grid.transform.GetChild(i).gameObject.SetActive(true);
        }

        // A reward type of 0 marks an empty slot, which is hidden.
        if (table.RewardType1 !=0 )
        {
            BindRewardItem(grid.transform.GetChild(0).gameObject, table.RewardType1, table.RewardValue1);
        }
        else
        {
            grid.transform.GetChild(0).gameObject.SetActive(false);
        }

        if(table.RewardType2 !=0)
        {
            BindRewardItem(grid.transform.GetChild(1).gameObject, table.RewardType2, table.RewardValue2);
        }
        else
        {
            grid.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (table.RewardType3 != 0)
        {
            BindRewardItem(grid.transform.GetChild(2).gameObject, table.RewardType3, table.RewardValue3);
        }
        else
        {
            grid.transform.GetChild(2).gameObject.SetActive(false);
        }
        if (table.RewardType4 != 0)
        {
            BindRewardItem(grid.transform.GetChild(3).gameObject, table.RewardType4, table.RewardValue4);
        }
        else
        {
            grid.transform.GetChild(3).gameObject.SetActive(false);
        }

        grid.Reposition();
        grid.GetComponentInParent<UIScrollView>().ResetPosition();
    }

    protected void BindRewardItem(GameObject go, uint type, uint val)
    {
        UITexture icon = go.transform.GetChild(0).GetComponentInChildren<UITexture>(true);
        UILabel label = go.transform.GetChild(0).GetComponentInChildren<UILabel>(true);
        UISprite sprIcon = go.transform.GetChild(0).GetComponentInChildren<UISprite>(true);
        // Type 100 is a tank: its texture loads from TankIcons/ plus the id, and the label shows
        // the tank name. Other types hide the texture and use a sprite named by the type number.
        if (type == 100)
        {
            icon.alpha = 1;
            icon.mainTexture = Common.LoadResource("TankIcons/" + val, this) as Texture;
            sprIcon.alpha = 0;
            label.text = Table.Tank.Get(val).Name;
        }
        else
        {
            icon.alpha = 0;

            if (type == 4) //时间类,超过2038年时间戳就完蛋了
            {
                label.text = Common.GetVIPTime(val);
            }
            else //暂时只有这个基础型
            {

                label.text = val.ToString();
            }
            sprIcon.spriteName = type.ToString();
        }
    }
}
