/*
 * Builds a scrolling list of news entries (mails, messages, a welcome notice and battle results)
 * from player data, with one cloned view per model. Each refresh method walks its source list and
 * uses FindView to match an existing view by id and type. It either refreshes that view or clones
 * a template and hands it to AddModel, which parents it under the scroll view and appends it to
 * items. The items list is the shared state: after changes it is sorted by model time and
 * Reposition restacks the views. Event registrations made in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;
using Struct;


public class NewsView : MonoBehaviour {
    public UIScrollView scrollView;
    public GameObject close;
    public NewsItemView system;
    public NewsItemView mail;
    public NewsItemView message;
    public GameObject bg;
    /// <summary>
    /// Holds every view added through AddModel. FindView searches it and Reposition lays out views
    /// in its order, so a destroyed view must also be removed from here.
    /// </summary>
    public List<NewsItemView> items = new List<NewsItemView>();
    void Awake () {
        // Both the close button and the background hide the panel instead of destroying it, so the
        // cloned views stay under the scroll view and OnEnable refreshes them on the next show.
        UIEventListener.Get(close).onClick = (go)=> { this.gameObject.SetActive (false); };
        UIEventListener.Get(bg.gameObject).onClick += (go) => { this.gameObject.SetActive(false); };
        // The system and message templates are hidden so that only their clones appear; the mail
        // template is not touched here.
        system.gameObject.SetActive(false);
        message.gameObject.SetActive(false);
        DortaLix.EventManager.Instance.Reg(GameEventType.MAIL_LIST, OnRecvMailList);
        DortaLix.EventManager.Instance.Reg(GameEventType.MAIL_REMOVE, OnMailRemove);
        DortaLix.EventManager.Instance.Reg(GameEventType.NewMessage, OnRecvNewMessage);
	}

    private void OnRecvNewMessage(GameEventType e, object[] args)
    {
        RefreshMessage();
    }

    private void RefreshMessage()
    {
        // A message already shown is refreshed in place, and only unmatched ones are cloned. This
        // method does not sort or reposition, so a new message view stays where AddModel placed it
        // until the next sort.
        for (int i = 0; i < DataWrapper.Player.instance.message.messages.Count; i++)
        {
            NewsMessageModel m = DataWrapper.Player.instance.message.messages[i];
            NewsItemView view = null;
            view = FindView(m);


            if (view == null)
            {
                view = (NewsItemView)UnityEngine.GameObject.Instantiate(message);
                view.gameObject.SetActive(true);
                AddModel(m,view);
            }
            else
                view.Refresh(m);
        }
    }

    private void OnMailRemove(GameEventType e, object[] args)
    {
        if (args != null && args.Length > 0)
        {
            // The mail id arrives as the first argument and is parsed from its string form; a
            // non-numeric value throws here.
            long mid = long.Parse(args[0].ToString());
            NewsItemView view = FindView(mid, NewsType.Email);
            if (view != null)
            {
                items.Remove(view);
                GameObject.Destroy(view.gameObject);
            }
            else
            {
                Debug.LogError("mail not find mid " + mid);
            }

        }
        // Sorting and repositioning run even when nothing was removed. After a removal they close
        // the gap left by the destroyed view.
        items.Sort(Sort);
        Reposition();
    }

    private void OnRecvMailList(GameEventType e, object[] args)
    {
        RefreshMails();
    }


    private void OnDestroy()
    {
        DortaLix.EventManager.Instance.UnReg(GameEventType.MAIL_LIST, OnRecvMailList);
        DortaLix.EventManager.Instance.UnReg(GameEventType.MAIL_REMOVE, OnMailRemove);
        DortaLix.EventManager.Instance.UnReg(GameEventType.NewMessage, OnRecvNewMessage);
    }
    /// <summary>
    /// Places a new view below the scroll view's last child, with the centres half of each widget's
    /// height apart plus 10. For example, a last child at y -50 with height 40 and a new view of
    /// height 60 give -(20+30) + (-50) - 10 = -110. With no children the result is 0. Heights are
    /// halved with integer division.
    /// </summary>
    public int CaculateHeight(NewsItemView self)
    {
        int count = scrollView.transform.childCount;
        int pos = 0;
        if (count != 0)
        {
            Transform trans = scrollView.transform.GetChild(count - 1);
            NewsItemView view = trans.GetComponent<NewsItemView>();
            pos = (view.widget.height / 2 + self.widget.height / 2) *(-1) + (int)trans.transform.localPosition.y;
            pos -= 10;
        }
        return pos;
    }
    public void AddModel(NewsModel model,NewsItemView view)
    {
        // A view without a widget is neither parented nor tracked, because CaculateHeight and
        // Reposition need its height.
        if (model != null && view != null&&view.widget!=null)
        {
            
            Vector3 pos =  new Vector3(0, CaculateHeight(view), 0);
            // Parenting comes after the height is computed, so CaculateHeight measures against the
            // previous last child and not against this view.
            view.transform.parent = scrollView.transform;
            view.transform.localScale = Vector3.one;
            view.transform.localPosition = pos;
            view.Refresh(model);
            items.Add(view);
        }
    }

    /// <summary>
    /// Orders views by model time, oldest first, so the oldest entry sits at 0 at the top and newer
    /// ones stack below it. Equal times return 0, and List.Sort may leave such views in any order.
    /// </summary>
    int Sort(NewsItemView left,NewsItemView right)
    {
        if (left.model.dateTime.Ticks < right.model.dateTime.Ticks)
            return -1;
        else if (left.model.dateTime.Ticks > right.model.dateTime.Ticks)
            return 1;
        else 
            return 0;
        
    }
    void Reposition()
    {
        int count = items.Count;
        // Each view is placed relative to the one before it, which this same pass has already
        // moved. Positions therefore build down the list with the same spacing CaculateHeight
        // uses.
        for(int i = 0;i < count;i++)
        {
            Transform trans =items[i].transform;
            NewsItemView self = trans.GetComponent<NewsItemView>();
            NewsItemView to = null;
            int pos = 0;
            if (i == 0)
                pos = 0;
            else {
                to = items[i - 1];
                pos = (to.widget.height / 2 + self.widget.height / 2) * (-1) + (int)to.transform.localPosition.y;
                pos -= 10;
            }
            self.transform.localPosition = new Vector3(0, pos, 0);
        }
        // ResetPosition lets the scroll view recompute its bounds after its content has moved.
        scrollView.ResetPosition();
    }
	void Start () {
	
	}

    public void RefreshNews()
    {
        // Only one welcome model is shown, and it is refreshed in place when a view for it already
        // exists.
        if (DataWrapper.Player.instance.welcome != null)
        {
            NewsItemView view = null;
            view = FindView(DataWrapper.Player.instance.welcome);
            if (view == null)
            {
                view = (NewsItemView)UnityEngine.GameObject.Instantiate(system);
                view.gameObject.SetActive(true);
                AddModel(DataWrapper.Player.instance.welcome, view);
            }
            else
                view.Refresh(DataWrapper.Player.instance.welcome);
        }
    }
    public NewsItemView FindView(NewsModel model)
    {
        foreach(NewsItemView view in items)
        {
            if (view.model.id == model.id && view.model.type == model.type)
                return view;
        }
        return null;
    }
    public NewsItemView FindView(long id,NewsType type)
    {
        foreach(NewsItemView view in items)
        {
            if (view.model.id == id && view.model.type == type)
                return view;
        }
        return null;
    }
    void OnEnable()
    {
        // Opening the panel clears the new-mail flag before the lists are rebuilt, and lists the mails already held.
        if (DataWrapper.Player.instance.playerMail != null)
        {
            DataWrapper.Player.instance.playerMail.isNewComming = false;
            RefreshMails();
        }
        RefreshResult();
        RefreshMessage();
        RefreshNews();
        items.Sort(Sort);
        Reposition();
       }
    void Update () {
	
	}
    public void RefreshResult()
    {
        // Walks the results from the end. A result already shown, found by its key, is skipped,
        // and a result with no info for the current user produces no view.
        for (int i = BattleResultModel.resultsList.Count - 1; i >= 0;i--)
        {
            BattleResultRsp rsp = BattleResultModel.resultsList[i];
            
            NewsItemView view = FindView(BattleResultModel.GetKey(rsp), NewsType.BattleResult);
            if (view == null)
            {
                BattleResultInfo info = DataWrapper.Player.instance.battleResult.FindResultInfo((int)SysEnv.userID, rsp);
                if (info != null)
                {
                    NewsModel model = new NewsModel();
                    model.dateTime = Common.StampToDateTime(rsp.time.ToString());
                    // winGroup values 1, 2 and 0 each set a title; any other value leaves the
                    // title at the model's default.
                    switch(rsp.winGroup)
                    {
                        case 1:
                            model.title = "胜利";
                            break;
                        case 2:
                            model.title = "平局";
                            break;
                        case 0:
                            model.title = "失败";
                            break;
                    }
                    // The gold and experience slots are filled with 0 here.
                    model.content = string.Format("战斗：{0}\r\n 坦克：{1} \r\n 金币：{2} \r\n 经验：{3}", Table.Battlefield.Get((uint)rsp.mapID).Name, Table.Tank.Get((uint)info.tankid).Name, 0, 0);
                    model.type = NewsType.BattleResult;
                    // The id comes from BattleResultModel.GetKey, as the lookup above;
                    // OnViewBattleResult passes this id back.
                    model.id = BattleResultModel.GetKey(rsp);
                    NewsItemView newView = (NewsItemView)UnityEngine.GameObject.Instantiate(system);
                    newView.gameObject.SetActive(true);
                    // Only battle-result views get this click handler, which opens the result
                    // through the model id.
                    UIEventListener.Get(newView.gameObject).onClick = OnViewBattleResult;
                    AddModel(model, newView);
                }
            }
        }
    }

    void OnViewBattleResult(GameObject go)
    {
        NewsItemView view = go.GetComponent<NewsItemView>();
        BattleResultModel.OnShowBattleResult(view.model.id);
    }
    public void RefreshMails()
    {

        for (int i = 0; i < DataWrapper.Player.instance.playerMail.mails.Count; i++)
        {
            Mail m = DataWrapper.Player.instance.playerMail.mails[i];
            // Mails are stamped with the email type before the lookup, so that this FindView and
            // the FindView(mid, NewsType.Email) in OnMailRemove can match them.
            m.type = NewsType.Email;
            
            NewsItemView view = null;
            view = FindView(m);
            
            
            if (view == null)
            {
                view = AddMailItem(m);
                AddModel(m,view);
            }
            else
                view.Refresh(m);
        }
        items.Sort(Sort);
        Reposition();
    }
    NewsItemView AddMailItem(Mail mail)
    {
        NewsItemView view = (NewsItemView)UnityEngine.GameObject.Instantiate(this.mail);
        // The clone is named after the mail id.
        view.name = mail.mid;
        view.gameObject.SetActive(true);
        return view;
    }
    void OnGUI()
    {
        
    }
}
