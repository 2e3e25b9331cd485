/*
 * Holds the client's cached clan state: the local player's clan base info, another player's base
 * info and the full detail of the player's clan, each replaced wholesale by network handlers.
 * Queries over the detail's members, applications and heads return zero, null or false when the
 * detail is null. Sort orders members for display, and the reward helpers compare a packed counter
 * on the player against the weekly reward table.
 */
using DortaLix;
using System;

public class ClansInfoModel
{
    public enum ClanApplyType : byte
    {
        Any = 1,
        Need = 2,
    }

    public Message.PlayerClanBaseInfoRsp otherInfo = new Message.PlayerClanBaseInfoRsp();
    public Message.PlayerClanBaseInfoRsp baseInfo = new Message.PlayerClanBaseInfoRsp();
    public Message.ClansDetailRsp detailInfo = new Message.ClansDetailRsp();

    public bool exsit
    {
        get
        {
            // A clan ID of zero means the player belongs to no clan.
            return baseInfo.clanID != 0;
        }
    }

    public int GetPositionNumber(int position)
    {
        if (detailInfo == null)
            return 0;

        int count = 0;

        foreach (var item in detailInfo.members)
        {
            if (item.pos == position)
                count++;
        }

        return count;
    }

    public void RemoveApply(int uid)
    {
        if (detailInfo == null)
            return;

        int index = -1;

        for (int i = 0; i < detailInfo.applys.Count; i++)
        {
            var apply = detailInfo.applys[i];
            if (uid == apply.uid)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
            detailInfo.applys.RemoveAt(index);
    }

    public Struct.ClansMember GetClanMemberByUid(uint id)
    {
        if (detailInfo == null)
            return null;

        Struct.ClansMember member = null;

        foreach (var item in detailInfo.members)
        {
            if (item.uid == id)
            {
                member = item;
                break;
            }
        }

        return member;
    }

    public Struct.ClansMember self
    {
        get
        {
            return GetClanMemberByUid(SysEnv.userID);
        }
    }

    public bool HaveHead(int id)
    {
        if (detailInfo == null)
            return false;

        foreach (var item in detailInfo.heads)
        {
            if (id == item)
                return true;
        }

        return false;
    }

    public void Sort()
    {
        if (detailInfo == null)
            return;

        detailInfo.members.Sort(new Comparison<Struct.ClansMember>(Sort));
    }

    /// <summary>
    /// Orders by position ascending, then score descending, then uid ascending; e.g. two pos-1
    /// members scoring 50 and 80 put the 80 first.
    /// </summary>
    public int Sort(Struct.ClansMember left, Struct.ClansMember right)
    {
        if (left.pos > right.pos)
            return 1;
        else if (left.pos < right.pos)
            return -1;

        if (left.score > right.score)
            return -1;
        else if (left.score < right.score)
            return 1;

        if (left.uid > right.uid)
            return 1;
        else if (left.uid < right.uid)
            return -1;

        return 0;
    }

    public bool IsRewardGet(int index)
    {
        return CurrentGetRewardCount() > index;
    }

    public int CurrentGetRewardCount()
    {
        // Only the low eight bits of clanReward count; e.g. 0x0103 gives 3, so IsRewardGet is true
        // for indices 0 to 2.
        return (255 & DataProxy.Get<DataWrapper.Player>().baseInfo.clanReward);
    }

    public int GetCanRewardCount()
    {
        int count = 0;
        var obj = Table.ClansWeekReward.datas;

        foreach (var item in obj)
        {
            // Counts table rows whose Score the clan's score strictly exceeds; an equal score does
            // not count.
            if (detailInfo.score > item.Value.Score)
                count++;
        }

        return count;
    }


}
