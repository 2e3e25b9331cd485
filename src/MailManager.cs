/*
 * Keeps the client-side mail cache and turns server mail responses into cache updates and game
 * events. Register hooks the list, reward and delete handlers onto Proto. The first
 * SendMailListReq fetches the list, and the mail scene opens only once OnMailList has filled the
 * shared static mails list, sorted newest first. A mail moves from Received to Viewed when
 * OnMailRead opens it, then to Readed in one batch when SendMailReadReq runs; reward responses
 * mark mails PickedOff.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Message;
using DortaLix;

public class MailManager
{
    /// <summary>
    /// Orders mails newest first because the timestamp comparison is negated: a mail with time 200
    /// sorts before one with time 100. Null entries sort ahead of non-null ones.
    /// </summary>
    public class MailComparer : IComparer<Struct.MailInfo>
    {
        public int Compare(Struct.MailInfo x, Struct.MailInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    // 如果x和y均为null，则它们相等。
                    return 0;
                }

                // 如果x为null，而y不为null，则y更大。
                return -1;
            }

            // 如果x不为null...
            if (y == null)
            {
                // ...而y为null，则x更大。
                return 1;
            }

            // 如果x和y均不为null，则比较消息的时间戳。
            int result = x.time.CompareTo(y.time);
            return -result;
        }
    }

    /// <summary>
    /// Stays null until the first list response arrives, so CanPick, FindMail and SendMailReadReq
    /// must only be called after the list has loaded.
    /// </summary>
    public static List<Struct.MailInfo> mails;
    /// <summary>
    /// Set by SendMailListReq so that the matching response opens the mail scene and hides the
    /// loading indicator once.
    /// </summary>
    static bool sendMailList;

    /// <summary>
    /// Must run before any mail request is sent, so that the responses reach this class.
    /// </summary>
    public static void Register()
    {
        Proto.delegate_MailListRsp = OnMailList;
        Proto.delegate_MailGetRewardReqRsp = OnMailGetRewards;
        Proto.delegate_MailDeleteRsp = OnMailDeleted;
    }

    // 函数检测玩家是否有至少1封邮件可以领取
    public static Boolean CanPick()
    {
        for (int i = 0; i < mails.Count; i++)
        {
            Struct.MailInfo info = mails[i];
            // Only mails that carry rewards and whose state byte is not 2 count as claimable.
            if (info.reward.Count > 0 && info.state != 2)
            {
                return true;
            }
        }

        return false;
    }

    private static void OnMailDeleted(MailDeleteRsp p)
    {
        List<Struct.MailInfo> delList = new List<Struct.MailInfo>();
        // Each deleted id is removed from this cache and from the player's mail store, and a
        // MAIL_REMOVE event carries the id. MAIL_LIST then fires once after the loop.
        for (int i = 0; i < p.id.Count; i++)
        {
            Struct.MailInfo mailInfo = FindMail(p.id[i]);
            if (mailInfo != null)
            {
                mails.Remove(mailInfo);
            }
            DataWrapper.Player.instance.playerMail.mails.RemoveAll(m => m.id == p.id[i]);
            Singleton<EventManager>.Instance.FireEvent(GameEventType.MAIL_REMOVE, p.id[i]);
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.MAIL_LIST);
    }

    public static string GetMailDate(Struct.MailInfo mail)
    {
        string date = string.Empty;
        uint dt = SysEnv.logicSrvTime - (uint)mail.time;
        // Months are counted as thirty days: a dt of 5,184,000 seconds gives 2 and the label
        // "2月前". Every age above three months shares the three-month label.
        uint month = (uint)(dt / (3600 * 24 * 30));
        if (month > 0)
        {
            if (month > 3)
            {
                date = "3月前";
            }
            else
            {
                date = month + "月前";
            }
        }
        else
        {
            // Under one month, whole days are used: a dt of 200,000 gives 2 days, and anything
            // under 86,400 seconds reads as today.
            uint day = (uint)(dt / (3600 * 24));
            if (day > 0)
            {
                date = day + "天前";
            }
            else
            {
                date = "今天";
            }
        }
        return date;
    }
    
    public static void OnMailGetRewards(MailGetRewardReqRsp p)
    {
        // Closes the loading indicator that SendMailReward shows.
        Common.HideLoading();
        // An id of 0 answers the pick-all request from SendMailPickAll, so every mail with rewards
        // is marked PickedOff. Any other id marks only that mail.
        if (p.id == 0)
        {
            for (int i = 0; i < mails.Count; i++)
            {
                Struct.MailInfo mail = mails[i];
                if (mail.reward.Count > 0)
                {
                    mail.state = (byte)(Struct.MailInfo.State.PickedOff);
                }
            }
        }
        else
        {
            Struct.MailInfo info = FindMail(p.id);
            if (info != null)
            {
                info.state = (byte)(Struct.MailInfo.State.PickedOff);
            }
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.MAIL_GET);
    }

    public static void OnMailRead(Struct.MailInfo mail)
    {
        // Only the first opening changes state; a mail in any other state keeps it.
        if (mail.state == (byte)(Struct.MailInfo.State.Received))
        {
            mail.state = (byte)Struct.MailInfo.State.Viewed;
        }
    }

    public static void SendMailReadReq()
    {
        // Flips every Viewed mail to Readed locally and sends a single batched request only if at
        // least one mail changed, so a repeated call sends nothing.
        List<long> l = new List<long>();
        for (int i = 0; i < mails.Count; i++)
        {
            Struct.MailInfo mail = mails[i];
            if (mail.state == (byte)(Struct.MailInfo.State.Viewed))
            {
                l.Add(mail.id);
                mail.state = (byte)(Struct.MailInfo.State.Readed);
            }
        }
        if (l.Count > 0)
        {
            MailStateReq mailReq = new MailStateReq();
            mailReq.id = l;
            Common.SendNewProto(mailReq, true, false, 254);
        }
    }

    public static void SendMailListReq()
    {
        // The list is fetched once; later calls open the mail scene straight from the cache.
        if (mails == null)
        {
            Common.ShowLoading(10.0f);
            MailListReq sendMailTypesReq = new MailListReq();
            sendMailList = true;
            Common.SendNewProto(sendMailTypesReq, true, false, 254);
        }
        else
        {
            SystemLoader.LoadScenerio(EScenario.mail);
        }
    }

    public static void SendMailReward(long id)
    {
        MailGetRewardReqRsp mailRewardReq = new MailGetRewardReqRsp();
        mailRewardReq.id = id;
        Common.SendNewProto(mailRewardReq, true, false, 254);
        Common.ShowLoading(10);
    }

    public static void SendMailPickAll()
    {
        MailGetRewardReqRsp mailRewardReq = new MailGetRewardReqRsp();
        mailRewardReq.id = 0;
        Common.SendNewProto(mailRewardReq, true, false, 254);
    }

    /// <summary>
    /// The request carries no ids; the mails that were removed come back in MailDeleteRsp and are
    /// applied by OnMailDeleted.
    /// </summary>
    public static void SendMailDelete()
    {
        MailDeleteReq mailRewardReq = new MailDeleteReq();
        Common.SendNewProto(mailRewardReq, true, false, 254);
    }

    static void OnMailList(MailListRsp p)
    {
        if (mails == null)
        {
            mails = new List<Struct.MailInfo>();
        }
        // Each response is appended to the cache rather than replacing it, and the whole list is
        // then re-sorted newest first.
        mails.AddRange(p.list);
        mails.Sort(new MailComparer());
        DataWrapper.Player.instance.playerMail.Add(p.list);

        if (sendMailList)
        {
            sendMailList = false;
            SystemLoader.LoadScenerio(EScenario.mail);
            Common.HideLoading();
        }

        Singleton<EventManager>.Instance.FireEvent(GameEventType.MAIL_LIST);
    }

    /// <summary>
    /// Before the list loads, the red-point count stands in; after, any Received mail
    /// counts.
    /// </summary>
    public static Boolean HasUnreadedMails()
    {
        if (MailManager.mails != null)
        {
            for (int i = 0; i < mails.Count; i++)
            {
                Struct.MailInfo info = mails[i];
                if (info.state == (byte)(Struct.MailInfo.State.Received))
                {
                    return true;
                }

            }
        }
        else
        {
            int num = RedPointManager.GetTip(1);
            if (num > 0) { return true; }
          
            return false;
        }

        return false;
    }

    /// <summary>
    /// Linear search by id that returns null when no cached mail matches.
    /// </summary>
    static Struct.MailInfo FindMail(long id)
    {
        for (int i = 0; i < mails.Count; i++)
        {
            Struct.MailInfo info = mails[i];
            if (info.id == id)
            {
                return info;
            }
        }
        return null;
    }
}
