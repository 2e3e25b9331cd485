/*
 * Keeps activity state in static fields that the activity screens read. BindRewards turns a server
 * reward list into per-id progress and state, plus a list of claimable ids. OnSevenDay unpacks one
 * int into the current day and seven claimed flags. GetActivitys filters the ActiveOpen table by
 * server time. Both update paths toggle a red point, and BindRewards also fires
 * ActivityInfoUpdated so open screens can rebind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//活动数据解析与维护
public class ActivityManager
{
    public static int[] sevenDayLoginState = new int[7]; //七日登录状态
    public static int sevenDayDay = 0;                   //当前天数

    /// <summary>
    /// Keyed by reward id. The key holds progress and the value holds state; the reward item UI
    /// treats 1 as claimable and 2 as claimed.
    /// </summary>
    public static Dictionary<int, Struct.KeyValue> activityRewards = new Dictionary<int, Struct.KeyValue>();
    public static List<int> canPickRewardList = new List<int>();

    private static List<Table.ActiveOpen> activitys = new List<Table.ActiveOpen>();

    public static void BindRewards(List<Struct.ActiveInfo> lst)
    {
        activityRewards.Clear();
        canPickRewardList.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            Struct.KeyValue kv = new Struct.KeyValue();
            kv.key = lst[i].value;
            kv.value = lst[i].state;
            // Add throws ArgumentException if one server list repeats an id; the dictionary is
            // cleared first, so repeats across calls are fine.
            activityRewards.Add(lst[i].id, kv);

            Table.ActiveRewards tableInfo = Table.ActiveRewards.Get((uint)lst[i].id);
            if (kv.value == 1)
                canPickRewardList.Add(lst[i].id);
        }

        if (canPickRewardList.Count > 0)
        {
            RedPointManager.Trigger(RedPointModule.activity, true);
        }
        else
        {
            RedPointManager.Trigger(RedPointModule.activity, false);
        }
        Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.ActivityInfoUpdated);
    }

    //检查该活动所在的时间 
    //返回值 1 已过期，0 活动进行中 -1 未开始
    public static int CheckUTCTime(int year, int month, int day, int hour)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(year, month, day, hour, 0, 0);
        if (ts.Hours > 0 && ts.Minutes > 0)
            return 1;
        else if (ts.Hours < 0 && ts.Minutes < 0)
            return -1;
        else
            return 0;
    }

    public static void OnSevenDay(int data)
    {
        // On a little-endian platform bData[1] holds bits 8 to 15, the claimed-day mask, and the
        // low byte is the current day. For example, 0x0503 gives day 3 and mask 101, so days 1 and
        // 3 read 1 and day 2 reads 0.
        byte[] bData = BitConverter.GetBytes(data);

        sevenDayDay = data & 0xff;

        byte liit = bData[1];
        for (int i = 0; i < 7; i++)
        {
            sevenDayLoginState[i] = liit & 1;
            liit >>= 1;
        }

        RedPointManager.Trigger(RedPointModule.sevenDay, SevenDayLoginAvailable());
    }

    public static bool SevenDayLoginAvailable()
    {
        // Returns true when any day up to the current one still reads 0, that is, unclaimed.
        for (int i = 0; i < sevenDayDay; i++)
        {
            if (sevenDayLoginState[i] == 0)
            {
                return true;
            }
        }
        return false;
    }


    public static void SendSevenDayReq(byte i)
    {
        Message.ActiveSevenLoginReq req = new Message.ActiveSevenLoginReq();
        req.day = i;
        Common.SendNewProto(req, true, false);
    }

    // 获取当前开放的活动  在活动开放的时间段内的活动
    public static List<Table.ActiveOpen> GetActivitys()
    {
        // Server time is read as seconds from the Unix epoch. The bounds below are strict, so an
        // activity is excluded at its exact start and end seconds.
        DateTime dt = new DateTime(1970, 1, 1);
        dt = dt.AddSeconds(SysEnv.logicSrvTime);
        // The same static list is cleared and returned on every call, so a caller holding an
        // earlier result sees it change.
        activitys.Clear();
        foreach (KeyValuePair<uint, Table.ActiveOpen> kv in Table.ActiveOpen.datas)
        {
            Table.ActiveOpen activity = kv.Value;
            if (dt > GetActivityUTCTime(activity.Btime) && dt < GetActivityUTCTime(activity.Etime))
            {
                activitys.Add(activity);
            }
        }

        return activitys;
    }

    public static DateTime GetActivityUTCTime(string s)
    {
        // Appending Z lets the quoted literal in the format match, and the styles keep the result
        // in UTC. Input not exactly in yyyy-MM-dd HH:mm:ss form makes ParseExact throw
        // FormatException.
        DateTime dt = DateTime.ParseExact(s + "Z", "yyyy-MM-dd HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal);
        return dt;
    }
}
