/*
 * Defines the records that travel as RakNet BitStream payloads: player base and detail data, daily
 * tasks, mail and rewards, activity progress, friends, rooms, matching, chat and rankings. Each
 * type writes its fields with WriteCompressed in a fixed order and reads them back in the same
 * order with ReadCompressed, so a type's two methods must always change together. Lists go out as
 * a short count followed by their elements, and every reader rejects counts above 10000 and treats
 * zero or negative counts as empty. Composite types such as DBPlayerDetailInfo, MailInfo and
 * DBActiveInfo nest these calls, handing each element to its own type's Serialize or Unserialize.
 * Every Unserialize returns false at the first failed read, and fields read before that point keep
 * their new values.
 */
using UnityEngine;
using RakNet;
using System;
using System.Collections.Generic;

namespace Struct
{
/// <summary>
/// Flat player record of counters, times and settings whose wire order is its declaration order;
/// DBPlayerDetailInfo carries these records in its baseInfo list.
/// </summary>
public class DBPlayerBaseInfo
{
	public int uid;
    /// <summary>
    /// Allocated at construction because Unserialize reads the name into this existing instance
    /// instead of assigning a new one through an out parameter.
    /// </summary>
    public RakString name = new RakString();
    public int gold;
    public int coin;
    public int gExp;
    public int vip;
    public int parking;
    public int curTankID;
    public int createTime;
    public int corpsID;
    public int permission;
    public int onlineTime;
    public int lastOfflineTime;
    public int lastLoginTime;
    public int lastymd;
    public int winTimes;
    public int failTimes;
    public int matchScore;
    public int guide;
    public int guideReward;   //新手奖励
    /// <summary>
    /// The three skill values are bytes, so they use the byte overloads of WriteCompressed and
    /// ReadCompressed; changing one of these types changes its encoding on both the write and the
    /// read path.
    /// </summary>
    public byte lightSkill;
    public byte middleSkill;
    public byte heavySkill;
    public int sevenLogin;
    public int recharge;
    public int rechargeReward;//充值奖励
    public int clanReward;  //军团奖励
    /// <summary>
    /// Writes every field in declaration order with no field tags or count, so a field added here
    /// must be read at exactly the same position in Unserialize or every later field is misread.
    /// </summary>
    public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(uid);
        stream.WriteCompressed(name);
        stream.WriteCompressed(gold);
        stream.WriteCompressed(coin);
        stream.WriteCompressed(gExp);
        stream.WriteCompressed(vip);
        stream.WriteCompressed(parking);
        stream.WriteCompressed(curTankID);
        stream.WriteCompressed(createTime);
        stream.WriteCompressed(corpsID);
        stream.WriteCompressed(permission);
        stream.WriteCompressed(onlineTime);
        stream.WriteCompressed(lastOfflineTime);
        stream.WriteCompressed(lastLoginTime);
        stream.WriteCompressed(lastymd);
        stream.WriteCompressed(winTimes);
        stream.WriteCompressed(failTimes);
        stream.WriteCompressed(matchScore);
        stream.WriteCompressed(guide);
        stream.WriteCompressed(guideReward);
        stream.WriteCompressed(lightSkill);
        stream.WriteCompressed(middleSkill);
        stream.WriteCompressed(heavySkill);
        stream.WriteCompressed(sevenLogin);
        stream.WriteCompressed(recharge);
        stream.WriteCompressed(rechargeReward);
        stream.WriteCompressed(clanReward);
	}
	
	/// <summary>
	/// Reads the fields in the order Serialize wrote them and returns false at the first read that
	/// fails; fields before that point keep their newly read values and later ones keep whatever
	/// they held, so a false result leaves the object partly updated.
	/// </summary>
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out uid))
        {
            return false;
        }

        // name is filled in place through the RakString overload, which is why the field must
        // already hold an instance.
        if (!stream.ReadCompressed(name))
        {
            return false;
        }

	    if(!stream.ReadCompressed(out gold))
        {
            return false;
        }

	    if(!stream.ReadCompressed(out coin))
        {
            return false;
        }

	    if(!stream.ReadCompressed(out gExp))
        {
            return false;
        }

        if(!stream.ReadCompressed(out vip))
        {
            return false;
        }

        if (!stream.ReadCompressed(out parking))
        {
            return false;
        }

        if(!stream.ReadCompressed(out curTankID))
        {
            return false;
        }

        if (!stream.ReadCompressed(out createTime))
        {
            return false;
        }

        if(!stream.ReadCompressed(out corpsID))
        {
            return false;
        }

        if (!stream.ReadCompressed(out permission))
        {
            return false;
        }

        if(!stream.ReadCompressed(out onlineTime))
        {
            return false;
        }

        if(!stream.ReadCompressed(out lastOfflineTime))
        {
            return false;
        }

        if (!stream.ReadCompressed(out lastLoginTime))
        {
            return false;
        }

        if(!stream.ReadCompressed(out lastymd))
        {
            return false;
        }

        if(!stream.ReadCompressed(out winTimes))
        {
            return false;
        }

        if (!stream.ReadCompressed(out failTimes))
        {
            return false;
        }

        if (!stream.ReadCompressed(out matchScore))
        {
            return false;
        }

        if (!stream.ReadCompressed(out guide))
        {
            return false;
        }

        if (!stream.ReadCompressed(out guideReward))
        {
            return false;
        }

        if(!stream.ReadCompressed(out lightSkill))
        {
            return false;
        }

        if(!stream.ReadCompressed(out middleSkill))
        {
            return false;
        }

        if(!stream.ReadCompressed(out heavySkill))
        {
            return false;
        }

        if (!stream.ReadCompressed(out sevenLogin))
        {
            return false;
        }

        if (!stream.ReadCompressed(out recharge))
        {
            return false;
        }

        if (!stream.ReadCompressed(out rechargeReward))
        {
            return false;
        }

        if (!stream.ReadCompressed(out clanReward))
        {
            return false;
        }
       
	    // Reaching here means all 27 values, from uid through clanReward, were read in sequence.
	    return true;
    }
}

/// <summary>
/// Progress entry for one daily task, written as id, value and a state byte in that order;
/// DBPlayerDetailInfo holds these in taskDaily.
/// </summary>
public class DailyTaskInfo
{
    /// <summary>
    /// complete is the only named value; state is a byte, so a comparison needs a cast such as
    /// state == (byte)State.complete.
    /// </summary>
    public enum State
    {
        complete = 1,
    }
    public int id;
    public int value;
    public byte state;
	
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(id);
		stream.WriteCompressed(value);
        stream.WriteCompressed(state);
	}
	
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out id))
			return false;
	    if(!stream.ReadCompressed(out value))
            return false;
		if(!stream.ReadCompressed(out state))
			return false;

        return true;
    }
}

/// <summary>
/// One mail attachment, written as a type byte followed by an int value; MailInfo keeps these in
/// its reward list and encodes them one after another.
/// </summary>
public class MailRewardInfo
{
    public byte type;
    public int value;

    public void Serialize(BitStream stream)
    {
        stream.WriteCompressed(type);
        stream.WriteCompressed(value);
    }

    public bool Unserialize(BitStream stream)
    {
        if (!stream.ReadCompressed(out type))
            return false;
        if (!stream.ReadCompressed(out value))
            return false;

        return true;
    }
}

/// <summary>
/// Mail record whose fixed fields are followed on the wire by a counted list of MailRewardInfo
/// entries.
/// </summary>
public class MailInfo
{
    /// <summary>
    /// Values of state: the server's MailStatus numbers (unread 0, read 1, got 2), and Viewed, a
    /// client-only step between opening a mail and reporting it read.
    /// </summary>
    public enum State
    {
        Received = 0,
        Readed = 1,
        PickedOff = 2,
        Viewed = 4,
    }
    /// <summary>
    /// id is a 64-bit long and takes the long overloads, unlike the int and byte fields of the
    /// other records here.
    /// </summary>
    public long id;
    public int time;
    public RakString title = new RakString();
    public RakString content = new RakString();
    /// <summary>
    /// Holds one of the State values as a byte, so State members need a cast when assigned or
    /// compared.
    /// </summary>
    public byte state;
    public List<MailRewardInfo> reward = new List<MailRewardInfo>();
   
    public void Serialize(BitStream stream)
    { 
		stream.WriteCompressed(id);
		stream.WriteCompressed(time);
		stream.WriteCompressed(title);
		stream.WriteCompressed(content);
		stream.WriteCompressed(state);
		// The reward count goes out as a short ahead of the entries; for example two rewards are
		// written as 2, then type and value of the first, then type and value of the second, and
		// Unserialize reads that short to know how many pairs follow.
		stream.WriteCompressed((short)reward.Count);
        for (int i = 0; i < reward.Count; ++i )
        {
            reward[i].Serialize(stream);
        }
	}
	
	public bool Unserialize(BitStream stream)
    {
        if (!stream.ReadCompressed(out id))
            return false;

        if (!stream.ReadCompressed(out time))
            return false;

        if (!stream.ReadCompressed(title))
            return false;

        if (!stream.ReadCompressed(content))
            return false;

		if(!stream.ReadCompressed(out state))
            return false;

		// Starts at zero so that a failed count read leaves a defined local before the method
		// returns.
		short reward_size = 0;
		if(!stream.ReadCompressed(out reward_size))
            return false;
		// A count of zero or below skips the loop and leaves reward untouched, so a negative count
		// reads as an empty list and still returns true.
		if (reward_size > 0)
		{
			// Counts above 10000 are rejected before any entry is read, which bounds how many
			// MailRewardInfo objects one message can make this loop allocate.
			if (reward_size > 10000)
                return false;

			// Each entry is parsed by MailRewardInfo.Unserialize; if one fails, the entries added
			// before it stay in reward and the method returns false.
			for (short i=0; i<reward_size; ++i)
			{
                MailRewardInfo temp = new MailRewardInfo();
				if(!temp.Unserialize(stream))
                    return false;

				// Entries are appended rather than assigned, so calling Unserialize on a MailInfo
				// that already holds rewards adds the new ones after them.
				reward.Add(temp);
			}
		}
			
		return true;
    }
}

/// <summary>
/// One progress entry inside DBActiveInfo, written as id, value and a state byte, the same layout
/// as DailyTaskInfo.
/// </summary>
public class ActiveInfo
{
    public  int id;
    public int value;
    public byte state;

    public void Serialize(BitStream stream)
    {
        stream.WriteCompressed(id);
        stream.WriteCompressed(value);
        stream.WriteCompressed(state);
    }

    public bool Unserialize(BitStream stream)
    {
        if (!stream.ReadCompressed(out id))
            return false;
        if (!stream.ReadCompressed(out value))
            return false;
        if (!stream.ReadCompressed(out state))
            return false;

        return true;
    }
}

/// <summary>
/// Groups ActiveInfo entries under an id and a time, using the short-count list encoding and the
/// 10000 limit shown in MailInfo.
/// </summary>
public class DBActiveInfo
{
    public  int id;
    public int time;
    public List<ActiveInfo> value = new List<ActiveInfo>();

    public void Serialize(BitStream stream)
    {
        stream.WriteCompressed(id);
        stream.WriteCompressed(time);
        // The count precedes the entries, so Unserialize learns how many ActiveInfo records to
        // parse before reading any of them.
        stream.WriteCompressed((short)value.Count);
        for (int i = 0; i < value.Count; ++i)
        {
            value[i].Serialize(stream);
        }
    }

    public bool Unserialize(BitStream stream)
    {
        if (!stream.ReadCompressed(out id))
            return false;

        if (!stream.ReadCompressed(out time))
            return false;

        short value_size = 0;
        if (!stream.ReadCompressed(out value_size))
            return false;
        // As in MailInfo, zero or negative counts read as empty, counts above 10000 fail, and
        // parsed entries are appended to whatever value already holds.
        if (value_size > 0)
        {
            if (value_size > 10000)
                return false;

            for (short i = 0; i < value_size; ++i)
            {
                ActiveInfo temp = new ActiveInfo();
                if (!temp.Unserialize(stream))
                    return false;

                value.Add(temp);
            }
        }

        return true;
    }
}

/// <summary>
/// Full player snapshot built from counted lists, most of them paired with a bool flag; the wire
/// layout is uid followed by one block per list, each block being count, elements and, where the
/// class has one, the list's flag.
/// </summary>
public class DBPlayerDetailInfo
{
	public int uid;
    public bool baseInfoFlag;
    public List<DBPlayerBaseInfo> baseInfo = new List<DBPlayerBaseInfo>();
    public bool bodyIDSFlag;
    public List<IDLevel> bodyIDS = new List<IDLevel>();
    public bool gunIDSFlag;
    public List<IDLevel> gunIDS = new List<IDLevel>();
    public bool turretSFlag;
    public List<IDLevel> turretS = new List<IDLevel>();
    public bool radioIDSFlag;
    public List<IDLevel> radioIDS = new List<IDLevel>();
    public bool engineIDSFlag;
    public List<IDLevel> engineIDS = new List<IDLevel>();
    public bool trackIDSFlag;
    public List<IDLevel> trackIDS = new List<IDLevel>();
    public bool tankActiveFlag;
    public List<int> tankActive = new List<int>();
    public bool tanksFlag;
    public List<TankInfo> tanks = new List<TankInfo>();
    public bool tankRecordFlag;
    public List<TankRecordInfo> tankRecord = new List<TankRecordInfo>();
    public bool taskDailyFlag;
    public List<DailyTaskInfo> taskDaily = new List<DailyTaskInfo>();
    /// <summary>
    /// container, mail and pilotSkill have no flag field, so nothing is written or read after their
    /// elements.
    /// </summary>
    public List<int> container = new List<int>();
    public List<MailInfo> mail = new List<MailInfo>();
    
    public List<PilotSkillInfo> pilotSkill = new List<PilotSkillInfo>();
    public bool activeFlag;
    public List<DBActiveInfo> active = new List<DBActiveInfo>();
	
	/// <summary>
	/// Writes uid and then each list block in a fixed sequence; Unserialize walks the same
	/// sequence, so moving a block in one method without the other shifts every later value in the
	/// message.
	/// </summary>
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(uid);
		
        // Each baseInfo entry is written whole through DBPlayerBaseInfo.Serialize, nesting that
        // type's complete field list inside this message.
        stream.WriteCompressed((short)baseInfo.Count);
        for (int i = 0; i < baseInfo.Count; ++i ){
            baseInfo[i].Serialize(stream);
        }
		// The flag follows its list rather than preceding it, and the reader expects it at exactly
		// this point.
		stream.WriteCompressed(baseInfoFlag);
		
		// bodyIDS, gunIDS, turretS, radioIDS, engineIDS and trackIDS share one block shape: short
		// count, IDLevel entries, then the list's flag.
		stream.WriteCompressed((short)bodyIDS.Count);
        for (int i = 0; i < bodyIDS.Count; ++i ){
            bodyIDS[i].Serialize(stream);
        }
		stream.WriteCompressed(bodyIDSFlag);
		
		stream.WriteCompressed((short)gunIDS.Count);
        for (int i = 0; i < gunIDS.Count; ++i ){
            gunIDS[i].Serialize(stream);
        }
		stream.WriteCompressed(gunIDSFlag);
		
		stream.WriteCompressed((short)turretS.Count);
        for (int i = 0; i < turretS.Count; ++i ){
            turretS[i].Serialize(stream);
        }
		stream.WriteCompressed(turretSFlag);
		
		stream.WriteCompressed((short)radioIDS.Count);
        for (int i = 0; i < radioIDS.Count; ++i ){
            radioIDS[i].Serialize(stream);
        }
		stream.WriteCompressed(radioIDSFlag);
		
		stream.WriteCompressed((short)engineIDS.Count);
        for (int i = 0; i < engineIDS.Count; ++i ){
            engineIDS[i].Serialize(stream);
        }
		stream.WriteCompressed(engineIDSFlag);
		
		stream.WriteCompressed((short)trackIDS.Count);
        for (int i = 0; i < trackIDS.Count; ++i ){
            trackIDS[i].Serialize(stream);
        }
		stream.WriteCompressed(trackIDSFlag);
		
		// tankActive and container hold plain ints, written directly with WriteCompressed rather
		// than through an element type's Serialize.
		stream.WriteCompressed((short)tankActive.Count);
        for (int i = 0; i < tankActive.Count; ++i ){
            stream.WriteCompressed(tankActive[i]);
        }
		stream.WriteCompressed(tankActiveFlag);
		
		// tanks and tankRecord entries are encoded by TankInfo.Serialize and
		// TankRecordInfo.Serialize respectively, so their size on the wire depends on those types.
		stream.WriteCompressed((short)tanks.Count);
        for (int i = 0; i < tanks.Count; ++i ){
            tanks[i].Serialize(stream);
        }
		stream.WriteCompressed(tanksFlag);
		
		stream.WriteCompressed((short)tankRecord.Count);
        for (int i = 0; i < tankRecord.Count; ++i ){
            tankRecord[i].Serialize(stream);
        }
		stream.WriteCompressed(tankRecordFlag);
		
		stream.WriteCompressed((short)taskDaily.Count);
        for (int i = 0; i < taskDaily.Count; ++i ){
            taskDaily[i].Serialize(stream);
        }
		stream.WriteCompressed(taskDailyFlag);
		
		// No flag follows container, mail or pilotSkill, so the next block's count comes straight
		// after each of these lists.
		stream.WriteCompressed((short)container.Count);
        for (int i = 0; i < container.Count; ++i ){
            stream.WriteCompressed(container[i]);
        }
		
		stream.WriteCompressed((short)mail.Count);
        for (int i = 0; i < mail.Count; ++i ){
            mail[i].Serialize(stream);
        }
		
		stream.WriteCompressed((short)pilotSkill.Count);
        for (int i = 0; i < pilotSkill.Count; ++i ){
            pilotSkill[i].Serialize(stream);
        }

		stream.WriteCompressed((short)active.Count);
        for (int i = 0; i < active.Count; ++i )
        {
            active[i].Serialize(stream);
        }
        // activeFlag is the last value in the message.
        stream.WriteCompressed(activeFlag);
	}
	
	/// <summary>
	/// Mirrors Serialize block by block: for each list it reads a short count, fails on counts over
	/// 10000, parses that many elements and then reads the list's flag if it has one. Any failed
	/// read returns false at once, leaving earlier lists filled and later lists and flags as they
	/// were.
	/// </summary>
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out uid))
            return false;
		
		short baseInfo_size = 0;
		if(!stream.ReadCompressed(out baseInfo_size))
            return false;
		// A count of zero or less skips straight to the flag; for example a count of 0 followed by
		// true leaves baseInfo unchanged and sets baseInfoFlag to true.
		if(baseInfo_size > 0){
			if(baseInfo_size > 10000)
                return false;
			for(short i=0; i<baseInfo_size; ++i){
				DBPlayerBaseInfo temp = new DBPlayerBaseInfo();
				if(!temp.Unserialize(stream))
                    return false;
				// Elements are appended to what the list already holds, so only a fresh or emptied
				// instance ends up with exactly the stream's contents.
				baseInfo.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out baseInfoFlag))
            return false;
		
		short bodyIDS_size = 0;
		if(!stream.ReadCompressed(out bodyIDS_size))
            return false;
		if(bodyIDS_size > 0){
			if(bodyIDS_size > 10000)
                return false;
			for(short i=0; i<bodyIDS_size; ++i){
				// Each IDLevel is built fresh and added only after its own Unserialize succeeds,
				// so a failing element is never stored.
				IDLevel temp = new IDLevel();
				if(!temp.Unserialize(stream))
                    return false;
				bodyIDS.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out bodyIDSFlag))
            return false;
		
		short gunIDS_size = 0;
		if(!stream.ReadCompressed(out gunIDS_size))
			return false;
		if(gunIDS_size > 0){
			if(gunIDS_size > 10000)
				return false;
			for(short i=0; i<gunIDS_size; ++i){
				IDLevel temp = new IDLevel();
				if(!temp.Unserialize(stream))
					return false;
				gunIDS.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out gunIDSFlag))
			return false;
		
		short turretS_size = 0;
		if(!stream.ReadCompressed(out turretS_size))
			return false;
		if(turretS_size > 0){
			if(turretS_size > 10000)
				return false;
			for(short i=0; i<turretS_size; ++i){
				IDLevel temp = new IDLevel();
				if(!temp.Unserialize(stream))
					return false;
				turretS.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out turretSFlag))
			return false;
		
		short radioIDS_size = 0;
		if(!stream.ReadCompressed(out radioIDS_size))
			return false;
		if(radioIDS_size > 0){
			if(radioIDS_size > 10000)
				return false;
			for(short i=0; i<radioIDS_size; ++i){
				IDLevel temp = new IDLevel();
				if(!temp.Unserialize(stream))
					return false;
				radioIDS.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out radioIDSFlag))
			return false;
		
		short engineIDS_size = 0;
		if(!stream.ReadCompressed(out engineIDS_size))
			return false;
		if(engineIDS_size > 0){
			if(engineIDS_size > 10000)
				return false;
			for(short i=0; i<engineIDS_size; ++i){
				IDLevel temp = new IDLevel();
				if(!temp.Unserialize(stream))
					return false;
				engineIDS.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out engineIDSFlag))
			return false;
		
		short trackIDS_size = 0;
		if(!stream.ReadCompressed(out trackIDS_size))
			return false;
		if(trackIDS_size > 0){
			if(trackIDS_size > 10000)
				return false;
			for(short i=0; i<trackIDS_size; ++i){
				IDLevel temp = new IDLevel();
				if(!temp.Unserialize(stream))
					return false;
				trackIDS.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out trackIDSFlag))
			return false;
		
		short tankActive_size = 0;
		if(!stream.ReadCompressed(out tankActive_size))
			return false;
		if(tankActive_size > 0){
			if(tankActive_size > 10000)
				return false;
			for(short i=0; i<tankActive_size; ++i){
				// Plain int elements go through a local and are added only after the read
				// succeeds.
				int temp;
				if(!stream.ReadCompressed(out temp))
					return false;
				tankActive.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out tankActiveFlag))
			return false;
		
		short tanks_size = 0;
		if(!stream.ReadCompressed(out tanks_size))
			return false;
		if(tanks_size > 0){
			if(tanks_size > 10000)
				return false;
			for(short i=0; i<tanks_size; ++i){
				// TankInfo elements are parsed by TankInfo.Unserialize; the same count limit
				// applies as for the other lists.
				TankInfo temp = new TankInfo();
				if(!temp.Unserialize(stream))
					return false;
				tanks.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out tanksFlag))
			return false;
		
		short tankRecord_size = 0;
		if(!stream.ReadCompressed(out tankRecord_size))
			return false;
		if(tankRecord_size > 0){
			if(tankRecord_size > 10000)
				return false;
			for(short i=0; i<tankRecord_size; ++i){
				TankRecordInfo temp = new TankRecordInfo();
				if(!temp.Unserialize(stream))
					return false;
				tankRecord.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out tankRecordFlag))
			return false;
		
		short taskDaily_size = 0;
		if(!stream.ReadCompressed(out taskDaily_size))
			return false;
		if(taskDaily_size > 0){
			if(taskDaily_size > 10000)
				return false;
			for(short i=0; i<taskDaily_size; ++i){
				DailyTaskInfo temp = new DailyTaskInfo();
				if(!temp.Unserialize(stream))
					return false;
				taskDaily.Add(temp);
			}
		}
		if(!stream.ReadCompressed(out taskDailyFlag))
			return false;
		
		// container has no flag after it, so the mail count is read directly after its last
		// element.
		short container_size = 0;
		if(!stream.ReadCompressed(out container_size))
			return false;
		if(container_size > 0){
			if(container_size > 10000)
				return false;
			for(short i=0; i<container_size; ++i){
				int temp;
				if(!stream.ReadCompressed(out temp))
					return false;
				container.Add(temp);
			}
		}
		
		short mail_size = 0;
		if(!stream.ReadCompressed(out mail_size))
			return false;
		if(mail_size > 0){
			if(mail_size > 10000)
				return false;
			for(short i=0; i<mail_size; ++i){
				// Each mail is parsed by MailInfo.Unserialize, which applies its own 10000 limit
				// to that mail's rewards.
				MailInfo temp = new MailInfo();
				if(!temp.Unserialize(stream))
					return false;
				mail.Add(temp);
			}
		}
		
		short pilotSkill_size = 0;
		if(!stream.ReadCompressed(out pilotSkill_size))
			return false;
		if(pilotSkill_size > 0){
			if(pilotSkill_size > 10000)
				return false;
			for(short i=0; i<pilotSkill_size; ++i){
				PilotSkillInfo temp = new PilotSkillInfo();
				if(!temp.Unserialize(stream))
					return false;
				pilotSkill.Add(temp);
			}
		}

        // active is the only list after taskDaily that has a flag following it, and that flag is
        // the final read.
        short active_size = 0;
        if (!stream.ReadCompressed(out active_size))
            return false;
        if (active_size > 0)
        {
            if (active_size > 10000)
                return false;
            for (short i = 0; i < active_size; ++i)
            {
                DBActiveInfo temp = new DBActiveInfo();
                if (!temp.Unserialize(stream))
                    return false;
                active.Add(temp);
            }
        }

        if (!stream.ReadCompressed(out activeFlag))
            return false;
		
	    // Reaching here means every list and flag in the Serialize layout was read in order.
	    return true;
    }
}

/// <summary>
/// Friend list entry written as uid, name, clan short name, clan id and a state byte.
/// </summary>
public class FriendInfo
{
    /// <summary>
    /// OnLine is the only named state; state is a byte, so other values have no name in this enum
    /// and comparisons need a cast.
    /// </summary>
    public enum State
    {
        OnLine = 1,
    }
    public int uid;
    /// <summary>
    /// Both strings are read in place, so they are allocated at construction.
    /// </summary>
    public RakString name = new RakString();
    public RakString clanShortName = new RakString();
	public int clanID;
    public byte state;
	
	public void Serialize(BitStream stream)
    {
    	stream.WriteCompressed(uid);
		stream.WriteCompressed(name);
		stream.WriteCompressed(clanShortName);
		stream.WriteCompressed(clanID);
        stream.WriteCompressed(state);
	}
	
	public bool Unserialize(BitStream stream)
    {
    	if(!stream.ReadCompressed(out uid))
    		return false;
		if(!stream.ReadCompressed(name))
            return false;
		if(!stream.ReadCompressed(clanShortName))
            return false;
		if(!stream.ReadCompressed(out clanID))
            return false;
		if(!stream.ReadCompressed(out state))
            return false;
			
		return true;
    }
}

/// <summary>
/// Pairs a uid with a name, encoded as uid then name, the same layout as PlayerUidNameInfo.
/// </summary>
public class DBPlayerName
{
    public int uid;
    public RakString name = new RakString();
	public void Serialize(BitStream stream)
    {
    	stream.WriteCompressed(uid);
		stream.WriteCompressed(name);
	}
	
	public bool Unserialize(BitStream stream)
    {
    	if(!stream.ReadCompressed(out uid))
    		return false;
		if(!stream.ReadCompressed(name))
            return false;
			
		return true;
    }

}
/// <summary>
/// Room entry carrying uid, sid, name, clan short name and tankid.
/// </summary>
public class JoinRoomInfo
{
	public int uid;
    public RakString name = new RakString();
    public RakString clanShortName = new RakString();
	public int sid;
    public int tankid;
	
	/// <summary>
	/// The wire order is uid, sid, name, clanShortName, tankid, which differs from the declaration
	/// order; Unserialize follows this wire order, so reordering the fields in the class changes
	/// nothing on the wire while reordering these calls does.
	/// </summary>
	public void Serialize(BitStream stream)
    {
        stream.WriteCompressed(uid);
		stream.WriteCompressed(sid);
		stream.WriteCompressed(name);
		stream.WriteCompressed(clanShortName);
        stream.WriteCompressed(tankid);
	}
	
	public  bool Unserialize(BitStream stream)
    {
        if(!stream.ReadCompressed(out uid))
            return false;

		if(!stream.ReadCompressed(out sid))
            return false;
		
		if(!stream.ReadCompressed(name))
            return false;
		if(!stream.ReadCompressed(clanShortName))
            return false;
        if (!stream.ReadCompressed(out tankid))
            return false;
			
		return true;
    }
}
/// <summary>
/// Four ints written and read in declaration order: roomid, roomsid, roomType, hostUid.
/// </summary>
public class LogicRoomInfo
{
	public int roomid;
	public int roomsid;
	public int roomType;
	public int hostUid;
	
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(roomid);
		stream.WriteCompressed(roomsid);
		stream.WriteCompressed(roomType);
		stream.WriteCompressed(hostUid);
	}
	
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out roomid))
            return false;
		if(!stream.ReadCompressed(out roomsid))
            return false;
		if(!stream.ReadCompressed(out roomType))
            return false;
		if(!stream.ReadCompressed(out hostUid))
            return false;
			
		return true;
    }
}

/// <summary>
/// Written as uid, name and tankid, with the name read into the preallocated RakString.
/// </summary>
public class MatchingPlayerInfo
{
	public int uid;
    public RakString name = new RakString();
    public int tankid;
	
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(uid);
		stream.WriteCompressed(name);
        stream.WriteCompressed(tankid);
	}
	
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out uid))
            return false;
		if(!stream.ReadCompressed(name))
            return false;
        if (!stream.ReadCompressed(out tankid))
            return false;
			
		return true;
    }
}
/// <summary>
/// Two independent short lists, type and level, each with its own count; neither method checks that
/// they have the same length.
/// </summary>
public class MatchingTankInfo
{
    public List<short> type = new List<short>();
    public List<short> level = new List<short>();
	
	public void Serialize(BitStream stream)
    {
		// Both the counts and the elements are shorts, so every value here uses the short
		// overload.
		stream.WriteCompressed((short)type.Count);
        for (int i = 0; i < type.Count; ++i ){
            stream.WriteCompressed(type[i]);
        }

		stream.WriteCompressed((short)level.Count);
        for (int i = 0; i < level.Count; ++i ){
            stream.WriteCompressed(level[i]);
        }
	}
	
	public bool Unserialize(BitStream stream)
    {
		short type_size = 0;
		if(!stream.ReadCompressed(out type_size))
			return false;
		if(type_size > 0){
			if(type_size > 10000)
				return false;
			for(short i=0; i<type_size; ++i){
				short temp;
				if(!stream.ReadCompressed(out temp))
					return false;
				type.Add(temp);
			}
		}

		// level gets its own count and limit, so a stream with 3 types and 2 levels parses without
		// error into lists of those lengths.
		short level_size = 0;
		if(!stream.ReadCompressed(out level_size))
			return false;
		if(level_size > 0){
			if(level_size > 10000)
				return false;
			for(short i=0; i<level_size; ++i){
				short temp;
				if(!stream.ReadCompressed(out temp))
					return false;
				level.Add(temp);
			}
		}
			
		return true;
    }
}


/// <summary>
/// Chat line with the sender's uid, name, clan short name and clan id, then time, the text and an
/// id, with id last on the wire.
/// </summary>
public class ChatContentInfo
{
	public int uid;
	public RakString name = new RakString();
	public RakString clanShortName = new RakString();
	public int clanID;
	public int time;
	public RakString content = new RakString();
	public int id;
	
	public void Serialize(BitStream stream)
	{
		stream.WriteCompressed(uid);
		stream.WriteCompressed(name);
		stream.WriteCompressed(clanShortName);
		stream.WriteCompressed(clanID);
		stream.WriteCompressed(time);
		stream.WriteCompressed(content);
		stream.WriteCompressed(id);
	}
	
	public bool Unserialize(BitStream stream)
	{
		if (!stream.ReadCompressed(out uid))
			return false;
		if (!stream.ReadCompressed(name))
			return false;
		if (!stream.ReadCompressed(clanShortName))
			return false;
		if (!stream.ReadCompressed(out clanID))
			return false;
		if (!stream.ReadCompressed(out time))
			return false;
		if (!stream.ReadCompressed(content))
			return false;
		if (!stream.ReadCompressed(out id))
			return false;		
		return true;
	}
}

/// <summary>
/// uid then name, read back in the same order with the name filled in place.
/// </summary>
public class PlayerUidNameInfo
{
	public int uid;
    public RakString name = new RakString();
	
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(uid);
		stream.WriteCompressed(name);
	}
	
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out uid))
            return false;
		if(!stream.ReadCompressed(name))
            return false;
			
		return true;
    }
}

/// <summary>
/// Ranking row with three strings, each read into its preallocated RakString, between uid first and
/// clanID and score last.
/// </summary>
public class RankInfo
{
    public int uid;
    public RakString name = new RakString();
	public RakString clanName = new RakString();
	public RakString clanShortName = new RakString();
	public int clanID;
	public int score;
	
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(uid);
		stream.WriteCompressed(name);
		stream.WriteCompressed(clanName);
		stream.WriteCompressed(clanShortName);
		stream.WriteCompressed(clanID);
		stream.WriteCompressed(score);
	}
	
	public bool Unserialize(BitStream stream)
    {
        if(!stream.ReadCompressed(out uid))
            return false;
		if(!stream.ReadCompressed(name))
            return false;
		if(!stream.ReadCompressed(clanName))
            return false;
		if(!stream.ReadCompressed(clanShortName))
            return false;
		if(!stream.ReadCompressed(out clanID))
            return false;
		if(!stream.ReadCompressed(out score))
            return false;
			
		return true;
    }
}
/// <summary>
/// Three ints written and read as type, rank, score.
/// </summary>
public class RankSelfInfo
{
	public int type;
	public int rank;
	public int score;
	
	public void Serialize(BitStream stream)
    {
		stream.WriteCompressed(type);
		stream.WriteCompressed(rank);
		stream.WriteCompressed(score);
	}
	
	public bool Unserialize(BitStream stream)
    {
		if(!stream.ReadCompressed(out type))
            return false;
		if(!stream.ReadCompressed(out rank))
            return false;
		if(!stream.ReadCompressed(out score))
            return false;
			
		return true;
    }
}

/// <summary>
/// Holds the same three values as RankSelfInfo plus uid and time, written as type, uid, time, rank,
/// score.
/// </summary>
public class DBRankInfo
{
    public int type;
    public int uid;
    public int time;
    public int rank;
    public int score;
    public void Serialize(BitStream stream)
    {
        stream.WriteCompressed(type);
        stream.WriteCompressed(uid);
        stream.WriteCompressed(time);
        stream.WriteCompressed(rank);
        stream.WriteCompressed(score);
    }
	
	public bool Unserialize(BitStream stream)
    {
        if(!stream.ReadCompressed(out type))
            return false;
		if(!stream.ReadCompressed(out uid))
            return false;
		if(!stream.ReadCompressed(out time))
            return false;
		if(!stream.ReadCompressed(out rank))
            return false;
		if(!stream.ReadCompressed(out score))
            return false;
			
		return true;
    }
}
}
