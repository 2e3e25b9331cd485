/*
 * Shows the mail window: a list built from MailManager.mails and a detail pane for the selected
 * mail's content and rewards. It redraws on MAIL_LIST, refreshes pick and alert markers on
 * MAIL_GET, and keeps the selected mail id so the selection survives redraws. When the window is
 * destroyed it flushes viewed mails to the server as read. The static instance lets row items
 * reach the detail widgets.
 */
using System.Runtime.CompilerServices;
using DortaLix;
using Message;
using UnityEngine;
using System;

public class UIMail : MonoBehaviour
{
    public GameObject btn_pickAll;
    public GameObject btn_delete;

    public GameObject btn_pickOne;
    // 邮件缩略列表
    public UIWidget itemList;
    public UIGrid grid;
    public UIMailItem gridItem;
    // 邮件详细内容
    public UIWidget detail;
    public UILabel mailContent;
    public UIGrid mailRewardGrid;
    public GameObject mailRewardItem;

    public static UIMail instance;
    protected UIMailItem currentItem;
    /// <summary>
    /// Holds the id of the selected mail; Refresh reselects the row whose mail carries this id
    /// after the list is rebuilt.
    /// </summary>
    protected long currentID;

    private static System.Action bty;

    void Awake()
    {
        instance = this;
        Singleton<EventManager>.Instance.Reg(GameEventType.MAIL_LIST, OnEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.MAIL_GET, OnEvent);
        Init();
    }

    void OnEnable()
    {
        if (Camera.main != null)
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
    }

    void OnDisable()
    {
        if (Camera.main != null)
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
    }

    protected void OnEvent(GameEventType type, System.Object[] args)
    {
        switch (type)
        {
            case GameEventType.MAIL_LIST:
                Refresh();
                break;
            case GameEventType.MAIL_GET:
                if (currentItem != null)
                {
                    currentItem.UpdatePickState();
                }
                // Rows are matched to mails by index, which relies on Refresh having built one row
                // per mail.
                for (int i = 0; i < MailManager.mails.Count; i++)
                {
                    GameObject go = grid.GetChild(i).gameObject;
                    UIMailItem item = go.GetComponent<UIMailItem>();
                    item.UpdateAlert();
                }
                break;
        }
    }

    private void Refresh()
    {
        // The detail pane stays hidden until a row is selected again.
        detail.alpha = 0;
        Common.SmartGrid(grid, MailManager.mails.Count, gridItem.gameObject);
        for (int i = 0; i < MailManager.mails.Count; i++)
        {
            GameObject go = grid.GetChild(i).gameObject;
            UIMailItem item = go.GetComponent<UIMailItem>();
            item.Set(MailManager.mails[i]);
            UIEventListener.Get(go).onClick = OnClickItem;
            if (MailManager.mails[i].id == currentID)
            {
                OnClickItem(go);
                SetFocus(go);
                currentItem = item;
            }
        }
    }

    private void SetFocus(GameObject go)
    {
        // A centering component is attached and then destroyed after one second.
        UICenterOnChild tempCenter = this.gameObject.AddComponent<UICenterOnChild>();
        UnityEngine.Object.Destroy(tempCenter, 1);
    }

    private void Init()
    {
        Refresh();

        UIEventListener.Get(btn_pickAll).onClick = OnClickPickAll;
        UIEventListener.Get(btn_delete).onClick = OnClickDelete;
    }

    private void OnClickPickAll(GameObject go)
    {
        // The claim-all request goes out only when at least one mail is claimable; otherwise a tip
        // is shown.
        if (MailManager.CanPick() == true)
        {
            MailManager.SendMailPickAll();
        }
        else
        {
            UIMessageBox.ShowTip(Common.Localized("没有可以领取的邮件"));
        }
    }

    private void OnClickDelete(GameObject go)
    {
        // Deletion waits for the player's confirmation; the server's response lists what was
        // removed.
        UIMessageBox.Show(Common.Localized("确定删除所有已读邮件"),
            () =>
            {
                MailManager.SendMailDelete();
            },
            UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
    }

    private void OnClickItem(GameObject go)
    {
        if (currentItem != null)
        {
            currentItem.Select(false);
        }
        // Selecting the new row opens its detail through UIMailItem.Select.
        currentItem = go.GetComponent<UIMailItem>();
        currentItem.Select(true);
        currentID = currentItem.inf.id;
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.MAIL_LIST, OnEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.MAIL_GET, OnEvent);
        // Runs after unregistering, so mails opened in this window are reported as read in one
        // batch when it closes.
        MailManager.SendMailReadReq();
    }
}
