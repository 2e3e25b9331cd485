/*
 * Sets up global network handling and turns server notices into display text. Register runs its
 * one-time initialization while registered is false, then fills Dispatcher.const_handles and binds
 * four Proto response delegates to the static handlers below. OnAffiche fills a notice template,
 * then either rolls the text on screen when the main UI is active or queues it in affichMsgs.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;
using DortaLix;
using Table;
using DataWrapper;

public class GlobalMessageHandle 
{
    public static bool registered = false;
    /// <summary>
    /// Notices received while the main UI is inactive, oldest first.
    /// </summary>
    public static List<string> affichMsgs = new List<string>();
    public static void Register()
    {
        // The static flag keeps the global registrations from running twice. The handlers are
        // added whenever Dispatcher.const_handles is empty (UIStart.enterGame empties it before
        // each login). OnRegister runs only after every handler is in the list.
        if(!registered)
        {
            registered = true;
            Proto.Register();

            CrewManager.Init();
            CrewSkillManager.Init();

            MailManager.Register();
            RankWinsManager.Reg();
            FriendChatNetHandle.GlobalRegister();

            TaskManager.GlobalRegister();

            RedPointManager.Reg();
        }
        if (Dispatcher.const_handles.Count == 0)
        {
            Dispatcher.const_handles.Add(new UserTankListHandle());
            Dispatcher.const_handles.Add(new DownHandlePlayer());

            Dispatcher.const_handles.Add(new UserTeamGroupHandle());
            Dispatcher.const_handles.Add(new UserTankEquipHandle());
            Dispatcher.const_handles.Add(new BattleItemSettingHandler());

            Dispatcher.const_handles.Add(new BattleResultHandler());

            Dispatcher.const_handles.Add(new NewsNetHandle());
            Dispatcher.const_handles.Add(new PlayerInfoNetHandle());

            Dispatcher.const_handles.Add(new RoomHandle());
            Dispatcher.const_handles.Add(new ShopHandle());

            Dispatcher.const_handles.Add(new PlayerChangeHandle());

            Dispatcher.const_handles.Add(new TankEquipSettingsHandle());
            Dispatcher.const_handles.Add(new ClansNetHandle());

            Dispatcher.const_handles.Add(new UnLockTankHandler());


            foreach (var i in Dispatcher.const_handles)
            {
                i.OnRegister();
            }

            // These delegates are assigned inside the same empty-list check as the handlers, so
            // they are bound again each time const_handles is refilled.
            Proto.delegate_AfficheRsp = OnAffiche;
            Proto.delegate_ActiveOpenServerRsp = OnActivitys;
            Proto.delegate_ActiveInfoRsp = OnActivityInfo;
            Proto.delegate_AdvertisementsInfoRsp = OnAdsInfo;
        }
    }

    static void OnAdsInfo(AdvertisementsInfoRsp p)
    {
        // The ad counters are copied into SysEnv before ADS fires, so listeners read the new
        // values.
        SysEnv.times = p.times;
        SysEnv.remindTime = p.reaminTime;
        SysEnv.rewardgold = p.gold;

        EventManager.Instance.FireEvent(GameEventType.ADS);
    }
    static void OnActivityInfo(ActiveInfoRsp p)
    {
        ActivityManager.BindRewards(p.info);
    }

    static void OnActivitys(ActiveOpenServerRsp p)
    {
        ActivityManager.OnSevenDay(p.sevenLogin);
        EventManager.Instance.FireEvent(GameEventType.ActivityDataUpdated);
    }

    static void OnAffiche(AfficheRsp p)
    {
        Affiche affiche = Affiche.Get((uint)p.msgID);
        string s = affiche.Tip;
        //{name} {tank} {count} {day}
        s = s.Replace("{name}", p.name.ToString());
        // Once {name} is replaced, the last '{' marks the remaining placeholder, and the digit
        // after it picks the substitute: 0 gives the tank name from the Tank table, 1 the raw
        // value, 2 the VIP time text, and any other digit an empty string. Example: "got {0}" with
        // value 5 becomes "got " followed by the name of tank 5.
        int spot = s.LastIndexOf('{');
        int type = spot >= 0 ? int.Parse(s.Substring(spot + 1, 1)) : -1;

        // The placeholder is taken as exactly three characters: the brace, the digit and the
        // character after it.
        string paramS = spot >= 0 ? s.Substring(spot, 3) : string.Empty;
        string resultS = string.Empty;
        switch (type)
        {
            case 0:
                resultS = Tank.Get((uint)p.value).Name;
                break;
            
            case 1:
                resultS = p.value.ToString();
                break;
            
            case 2:
                resultS = Common.GetVIPTime((long)p.value);
                break;
           
        }
        if (spot >= 0)
            s = s.Replace(paramS, resultS);

        if(UIMain.instance != null && UIMain.instance.gameObject.activeSelf)
        {
            UIMessageBox.ShowRoll(Common.Localized(s));
        }
        else
        {
            // Drops the oldest entry once more than 10 are held, so the list peaks at 11. Queued
            // text is stored unlocalized, while rolled text goes through Common.Localized.
            if(affichMsgs.Count > 10)
            {
                affichMsgs.RemoveAt(0);
            }
            affichMsgs.Add(s);
        }
       
    }


   
}
