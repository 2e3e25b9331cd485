/*
 * Maps named analytics events to fixed ID strings and reports them through SDKManager.AdjustEvent,
 * and the lookup table is filled lazily on the first GetEventID call. LogPay chooses success or
 * failure, and LogGold and LogExp choose one threshold bucket per value. LogActive tracks
 * consecutive login days in GamePlayerPrefs and reports streaks of 3, 5 or 7 days.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDKAdjust
{
    public enum EventType
    {
        paySucc,
        payFailed,
        payOther,
        payUnknown,
        gold5k,
        gold10k,
        gold20k,
        gold50k,
        gold100k,
        exp2500,
        exp5k,
        exp10k,
        exp50k,
        active3Day,
        active5Day,
        active7Day,
    }
    /// <summary>
    /// Shared lookup from each EventType to its ID string, which stays empty until Init runs.
    /// </summary>
    private static Dictionary<EventType, string> dic = new Dictionary<EventType, string>();

    public static string GetEventID(EventType ev)
    {
        // A count of zero means the table is not filled yet. Once Init has run, each of the 16
        // enum members has an entry, so any defined value is found by the indexer below.
        if (dic.Count == 0)
        {
            Init();
        }
        return dic[ev];
    }

    static void Init()
    {
        // Clearing first keeps Add from throwing on duplicate keys if Init runs on a table that is
        // not empty.
        dic.Clear();
        dic.Add(EventType.active3Day, "dyg0ur");
        dic.Add(EventType.active5Day, "nmpwj3");
        dic.Add(EventType.active7Day, "k74ge6");
        dic.Add(EventType.exp2500, "wrcauu");
        dic.Add(EventType.exp5k, "aovnct");
        dic.Add(EventType.exp10k, "azce9j");
        dic.Add(EventType.exp50k, "uwmswp");
        dic.Add(EventType.gold5k, "z0j15l");
        dic.Add(EventType.gold10k, "gm4g7o");
        dic.Add(EventType.gold20k, "ypx5cm");
        dic.Add(EventType.gold50k, "rqh1jh");
        dic.Add(EventType.gold100k, "2j28n3");
        dic.Add(EventType.paySucc, "c1uy8u");
        dic.Add(EventType.payFailed, "jdqe4w");
        dic.Add(EventType.payOther, "eem3iy");
        dic.Add(EventType.payUnknown, "okd1ur");
    }

    public static void LogPay(bool succ)
    {
        if (succ)
        {
            LogEvent(EventType.paySucc);
        }
        else
        {
            LogEvent(EventType.payFailed);
        }
    }

    public static void LogEvent(EventType ev)
    {
        string eventID = GetEventID(ev);
        SDKManager.AdjustEvent(eventID);
    }

    /// <summary>
    /// Only the highest threshold passed is logged, and every comparison is strict. For example,
    /// 60000 logs only gold50k, and exactly 5000 or less logs nothing.
    /// </summary>
    public static void LogGold(int gold)
    {
        if (gold > 100000)
        {
            LogEvent(EventType.gold100k);
        }
        else if (gold > 50000)
        {
            LogEvent(EventType.gold50k);
        }
        else if (gold > 20000)
        {
            LogEvent(EventType.gold20k);
        }
        else if (gold > 10000)
        {
            LogEvent(EventType.gold10k);
        }
        else if (gold > 5000)
        {
            LogEvent(EventType.gold5k);
        }
    }

    /// <summary>
    /// Follows the same strict, highest-bucket rule as LogGold: 12000 logs exp10k, and 2500 or less
    /// logs nothing.
    /// </summary>
    public static void LogExp(int exp)
    {
        if (exp > 50000)
        {
            LogEvent(EventType.exp50k);
        }
        else if (exp > 10000)
        {
            LogEvent(EventType.exp10k);
        }
        else if (exp > 5000)
        {
            LogEvent(EventType.exp5k);
        }
        else if (exp > 2500)
        {
            LogEvent(EventType.exp2500);
        }
    }

    public static void LogActive()
    {
        // The streak is kept under two prefs keys: LoginBeginTime marks the start of the streak,
        // and LoginLastTime marks the latest counted login. When no last time is stored, both keys
        // are set to now and no event is logged.
        long lastTime = GamePlayerPrefs.GetLong("LoginLastTime", 0);
        if (lastTime == 0)
        {
            Debug.LogWarning("第一次登陆");
            long beginTime = System.DateTime.UtcNow.Ticks;
            GamePlayerPrefs.SetString("LoginBeginTime", beginTime.ToString(), true);
            GamePlayerPrefs.SetString("LoginLastTime", beginTime.ToString(), true);
            GamePlayerPrefs.Save();
            return;
        }

        System.DateTime dtLastLogin = System.DateTime.FromBinary(lastTime);
        System.TimeSpan ts = System.DateTime.UtcNow - dtLastLogin;
        // A gap of two or more whole days restarts the streak at now. A gap under one day matches
        // neither branch, so logins on the same day are not counted.
        if (ts.Days >= 2)
        {
            Debug.LogWarning("没有连续登陆");
            long beginTime = System.DateTime.UtcNow.Ticks;
            GamePlayerPrefs.SetString("LoginBeginTime", beginTime.ToString(), true);
            GamePlayerPrefs.SetString("LoginLastTime", beginTime.ToString(), true);
            GamePlayerPrefs.Save();
        }
        else if(ts.Days >= 1)
        {
            // A gap of one full day extends the streak: the last time moves to now, and the streak
            // length is measured from the stored begin time.
            long newLastTime = System.DateTime.UtcNow.Ticks;
            GamePlayerPrefs.SetString("LoginLastTime", newLastTime.ToString(), true);
            GamePlayerPrefs.Save();

            System.DateTime oldBeginTime = System.DateTime.FromBinary(GamePlayerPrefs.GetLong("LoginBeginTime", 0));
            ts = System.DateTime.UtcNow - oldBeginTime;
            Debug.LogWarning("连续登陆 " + ts.Days);
            // Only the longest tier reached is logged. For example, a 6-day streak logs
            // active5Day, and a streak under 3 days logs nothing.
            if (ts.Days >= 7)
            {
                LogEvent(EventType.active7Day);
            }
            else if (ts.Days >= 5)
            {
                LogEvent(EventType.active5Day);
            }
            else if (ts.Days >= 3)
            {
                LogEvent(EventType.active3Day);
            }
        }
    }
}
