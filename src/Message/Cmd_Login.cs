/*
 * Defines the network messages that use major command 3, one Logic subclass per minor command from
 * 52 to 92. Serialize writes the major and minor command first and then the payload fields in a
 * fixed order. Unserialize reads only the payload, in that same order, so the two command values
 * must already be off the stream when it is called. Each read is checked, and the first failure
 * returns false at once; any fields read before it stay filled in. A list field goes on the wire
 * as a short count followed by its entries, and every list reader rejects a count above 10000.
 */
using UnityEngine;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
    #region ContainerOpenRsp
    /// <summary>
    /// Payload is a byte, an int and a bool, with no tags or lengths, so the reader relies on
    /// position alone to tell them apart.
    /// </summary>
    public class ContainerOpenRsp : Logic
    {
        /// <summary>
        /// Together with major command 3 from the constructor, this minor command identifies the
        /// message, and Serialize puts both ahead of the payload.
        /// </summary>
        public const short MINOR_CMD = 52;

        public byte type;
        public int id;
        public bool isTankToCoin;
        public ContainerOpenRsp()
        {
            // The constructor sets both header values, so an instance is labelled before any
            // caller fills or writes its fields.
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes the header, then type, id and isTankToCoin. Each WriteCompressed overload is
        /// chosen by the field's declared type, so changing a field's type changes its encoding on
        /// both sides.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.type);
            stream.WriteCompressed(this.id);
            stream.WriteCompressed(this.isTankToCoin);
        }

        /// <summary>
        /// Starts at type, the first payload field. Reading the header here as well would shift
        /// every later field by two values.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            // A false from any ReadCompressed ends the read right away, so id and isTankToCoin
            // keep whatever values they held before.
            if (false == stream.ReadCompressed(ref type))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref isTankToCoin))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region ContainerInfoRsp
    /// <summary>
    /// Payload is one byte followed by three ints, read back in the order count1, time1, time2,
    /// time3.
    /// </summary>
    public class ContainerInfoRsp : Logic
    {
        public const short MINOR_CMD = 53;

        public byte count1;
        public int time1;
        public int time2;
        public int time3;

        public ContainerInfoRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// The byte is written before the three ints, and the reader must take the byte first.
        /// Swapping the order would make the byte read consume part of an int's encoding.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.count1);
            stream.WriteCompressed(this.time1);
            stream.WriteCompressed(this.time2);
            stream.WriteCompressed(this.time3);
        }

        /// <summary>
        /// Four sequential checked reads. If time2 fails, count1 and time1 are already set and
        /// time3 is left untouched.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref count1))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref time1))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref time2))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref time3))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region MailListReq
    /// <summary>
    /// Request with no payload: on the wire it is only the header, 3 then 54.
    /// </summary>
    public class MailListReq : Logic
    {
        public const short MINOR_CMD = 54;

        public MailListReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes only the two command values, because the class declares no fields.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
        }

        /// <summary>
        /// Returns true without reading anything, since no bytes follow the header for this
        /// message.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            return true;
        }
    }
    #endregion

    #region MailListRsp
    /// <summary>
    /// Carries a variable-length list of MailInfo records, each of which encodes itself.
    /// </summary>
    public class MailListRsp : Logic
    {
        public const short MINOR_CMD = 55;

        /// <summary>
        /// Initialized at construction, so Serialize never meets a null list and Unserialize always
        /// has a list to append to.
        /// </summary>
        public List<MailInfo> list = new List<MailInfo>();

        public MailListRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // The count goes out as a short ahead of the entries, so the reader knows how many
            // MailInfo records to decode before anything else.
            stream.WriteCompressed((short)list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                // Each MailInfo writes its own fields, and the matching MailInfo.Unserialize must
                // read them in the same order.
                list[i].Serialize(stream);
            }
        }

        /// <summary>
        /// Appends decoded records to list without clearing it first, so reusing an instance adds
        /// to whatever the list already held.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            // A count of zero, or a negative count, skips the loop and returns true with no
            // entries added.
            if (count > 0)
            {
                // A count above 10000 fails before any element is decoded. For example, 10001
                // returns false while 10000 goes on to read ten thousand records.
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    // A new MailInfo for each entry keeps every list slot a separate object.
                    MailInfo info = new MailInfo();
                    // When a record fails, the records already added stay in list and the method
                    // returns false.
                    if (false == info.Unserialize(stream))
                    {
                        return false;
                    }
                    list.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region MailDeleteReq
    /// <summary>
    /// Header-only request, wire form 3 then 56; unlike MailDeleteRsp it carries no id list.
    /// </summary>
    public class MailDeleteReq : Logic
    {
        public const short MINOR_CMD = 56;

        public MailDeleteReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes nothing beyond the two command values.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
        }

        /// <summary>
        /// Nothing follows the header, so this succeeds without reading.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            return true;
        }
    }
    #endregion

    #region MailDeleteRsp
    /// <summary>
    /// Carries a list of long values that travels as a count followed by plain longs, with no
    /// nested records.
    /// </summary>
    public class MailDeleteRsp : Logic
    {
        public const short MINOR_CMD = 57;

        /// <summary>
        /// Starts empty. Unserialize adds to it and does not reset it.
        /// </summary>
        public List<long> id = new List<long>();

        public MailDeleteRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // Worked example: with id holding 5 and 9, the stream gets 3, 57, 2, 5, 9. The reader
            // then sees count 2 and reads the two longs back.
            stream.WriteCompressed((short)id.Count);
            for (int i = 0; i < id.Count; i++)
            {
                stream.WriteCompressed(id[i]);
            }
        }

        /// <summary>
        /// Reads the count and then that many longs, applying the same 0 to 10000 range rule as the
        /// other list readers.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            // One local is reused for every read. List<long>.Add copies the value, so later reads
            // do not change entries already stored.
            long info = 0;
            if (count > 0)
            {
                // The upper bound is checked before the loop, so an oversized count returns false
                // without consuming any element data.
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    // A failed element read returns false with the earlier longs already in id.
                    if (false == stream.ReadCompressed(ref info))
                    {
                        return false;
                    }
                    id.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region MailStateReq
    /// <summary>
    /// Same wire shape as MailDeleteRsp, a short count then longs, but it is told apart by minor
    /// command 58.
    /// </summary>
    public class MailStateReq : Logic
    {
        public const short MINOR_CMD = 58;

        public List<long> id = new List<long>();

        public MailStateReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // The count is written as a short, and the reader accepts only 0 to 10000 entries, so
            // a list meant to round-trip must stay within that range.
            stream.WriteCompressed((short)id.Count);
            for (int i = 0; i < id.Count; i++)
            {
                stream.WriteCompressed(id[i]);
            }
        }

        /// <summary>
        /// Decodes the count, rejects values over 10000, then appends each long to id in stream
        /// order.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            // Reused for each element; each Add stores a copy of the value just read.
            long info = 0;
            if (count > 0)
            {
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    if (false == stream.ReadCompressed(ref info))
                    {
                        return false;
                    }
                    id.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region MailGetRewardReqRsp
    /// <summary>
    /// A single-field message whose whole payload is the long id.
    /// </summary>
    public class MailGetRewardReqRsp : Logic
    {
        public const short MINOR_CMD = 59;

        public long id;

        public MailGetRewardReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes the header and then id as a compressed long, so the reader must also read a long.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.id);
        }

        /// <summary>
        /// One checked read. On failure id keeps its previous value and false is returned.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankSellReqRsp
    /// <summary>
    /// Payload is one int, id.
    /// </summary>
    public class TankSellReqRsp : Logic
    {
        public const short MINOR_CMD = 60;

        public int id;

        public TankSellReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then the int id.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.id);
        }

        /// <summary>
        /// Reads the single int and reports whether the stream supplied it.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankBuyPilotExpReqRsp
    /// <summary>
    /// Payload is the int tankid followed by the byte type.
    /// </summary>
    public class TankBuyPilotExpReqRsp : Logic
    {
        public const short MINOR_CMD = 61;

        public int tankid;
        public byte type;

        public TankBuyPilotExpReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// tankid goes before type, and Unserialize reads them in that same order.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.tankid);
            stream.WriteCompressed(this.type);
        }

        /// <summary>
        /// If tankid cannot be read, type is never attempted.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref tankid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref type))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region PilotSkillListRsp
    /// <summary>
    /// Carries a list of PilotSkillInfo records in the same count-then-records form as MailListRsp.
    /// </summary>
    public class PilotSkillListRsp : Logic
    {
        public const short MINOR_CMD = 62;

        public List<PilotSkillInfo> list = new List<PilotSkillInfo>();

        public PilotSkillListRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // The short count precedes the records, and each PilotSkillInfo serializes itself.
            stream.WriteCompressed((short)list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Serialize(stream);
            }
        }

        /// <summary>
        /// Appends decoded records to list. Counts of zero or below give an empty result, and
        /// counts above 10000 fail.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            if (count > 0)
            {
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    // A fresh record per entry, filled by its own Unserialize before it is added.
                    PilotSkillInfo info = new PilotSkillInfo();
                    // On a failed record the loop stops and returns false, keeping the records
                    // added so far.
                    if (false == info.Unserialize(stream))
                    {
                        return false;
                    }
                    list.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region PilotSkillChangeReqRsp
    /// <summary>
    /// Payload is a single byte, id.
    /// </summary>
    public class PilotSkillChangeReqRsp : Logic
    {
        public const short MINOR_CMD = 63;

        public byte id;

        public PilotSkillChangeReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then the one byte.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.id);
        }

        /// <summary>
        /// One checked byte read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region PilotSkillQuickTrainReqRsp
    /// <summary>
    /// Mixed layout: a byte, then a counted int list, then an int and a byte. The trailing fields
    /// sit after the list, so they can only be located once every list entry has been consumed.
    /// </summary>
    public class PilotSkillQuickTrainReqRsp : Logic
    {
        public const short MINOR_CMD = 64;

        public byte id;
        /// <summary>
        /// Initialized empty. Unserialize appends to it.
        /// </summary>
        public List<int> tankid = new List<int>();
        public int exp;
        public byte type;

        public PilotSkillQuickTrainReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.id);
            // The list count is written between id and the entries. Readers take it to know where
            // exp begins.
            stream.WriteCompressed((short)tankid.Count);
            for (int i = 0; i < tankid.Count; i++)
            {
                stream.WriteCompressed(tankid[i]);
            }
            // exp and type follow the last list entry, so their position in the stream depends on
            // the list length.
            stream.WriteCompressed(this.exp);
            stream.WriteCompressed(this.type);
        }

        /// <summary>
        /// Reads id, the count, each tankid entry, then exp and type. Any failure stops at that
        /// point, so a rejected count leaves exp and type unread.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }
            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            // Reused for each entry; each Add copies the current value.
            int info = 0;
            if (count > 0)
            {
                // Counts over 10000 return false before any entry, exp or type is read.
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    if (false == stream.ReadCompressed(ref info))
                    {
                        return false;
                    }
                    tankid.Add(info);
                }
            }
            // Read only after the list loop finishes, matching where Serialize placed it.
            if (false == stream.ReadCompressed(ref exp))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref type))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TipsRsp
    /// <summary>
    /// Carries a list of KeyValue records in the count-then-records form.
    /// </summary>
    public class TipsRsp : Logic
    {
        public const short MINOR_CMD = 65;

        public List<KeyValue> list = new List<KeyValue>();

        public TipsRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // The count is cast to short and written before the entries.
            stream.WriteCompressed((short)list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Serialize(stream);
            }
        }

        /// <summary>
        /// Decodes up to 10000 KeyValue records and appends them to list without clearing it.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            if (count > 0)
            {
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    // Each entry is a new KeyValue that decodes itself from the stream.
                    KeyValue info = new KeyValue();
                    // A failed KeyValue stops decoding; earlier entries remain in list.
                    if (false == info.Unserialize(stream))
                    {
                        return false;
                    }
                    list.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region PlayerLoginReq
    /// <summary>
    /// Five fields: an int, two RakStrings and two ints. The RakStrings sit in the middle of the
    /// layout.
    /// </summary>
    public class PlayerLoginReq : Logic
    {
        public const short MINOR_CMD = 66;

        public int userid;
        /// <summary>
        /// Created at construction so Unserialize can fill this existing object. The string reads
        /// pass the object itself, not a ref.
        /// </summary>
        public RakString token = new RakString();
        public RakString device = new RakString();
        public int channelID;
        public int protoVersion;

        public PlayerLoginReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Order is userid, token, device, channelID, protoVersion. The reader depends on this
        /// exact sequence, with the two strings between the ints.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.userid);
            stream.WriteCompressed(this.token);
            stream.WriteCompressed(this.device);
            stream.WriteCompressed(this.channelID);
            stream.WriteCompressed(this.protoVersion);
        }

        /// <summary>
        /// Value-type fields are read through ref, while token and device are passed as objects and
        /// filled in place.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref userid))
            {
                return false;
            }
            // A failed token read leaves device, channelID and protoVersion untouched.
            if (false == stream.ReadCompressed(token))
            {
                return false;
            }
            if (false == stream.ReadCompressed(device))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref channelID))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref protoVersion))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region CreateRoleReq
    /// <summary>
    /// Payload is an int, a RakString and a byte.
    /// </summary>
    public class CreateRoleReq : Logic
    {
        public const short MINOR_CMD = 67;

        public int userid;
        /// <summary>
        /// Allocated up front so the read below can fill it in place.
        /// </summary>
        public RakString name = new RakString();
        public byte country;

        public CreateRoleReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes userid, name, country in that order after the header.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.userid);
            stream.WriteCompressed(this.name);
            stream.WriteCompressed(this.country);
        }

        /// <summary>
        /// Three checked reads in the same order. The string is passed without ref because it is
        /// filled in place.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref userid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(name))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref country))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region GMMessageReq
    /// <summary>
    /// Payload is an int followed by a RakString.
    /// </summary>
    public class GMMessageReq : Logic
    {
        public const short MINOR_CMD = 68;

        public int type;
        /// <summary>
        /// Filled in place by Unserialize, so it must not be null when a read starts.
        /// </summary>
        public RakString cmd = new RakString();

        public GMMessageReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// type is written before cmd, and the reader depends on that order.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.type);
            stream.WriteCompressed(this.cmd);
        }

        /// <summary>
        /// Reads the int, then the string. If the int fails, the string is not read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref type))
            {
                return false;
            }
            if (false == stream.ReadCompressed(cmd))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region PlayerActiveReq
    /// <summary>
    /// Payload is a single byte, flag.
    /// </summary>
    public class PlayerActiveReq : Logic
    {
        public const short MINOR_CMD = 69;

        public byte flag;

        public PlayerActiveReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then flag.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.flag);
        }

        /// <summary>
        /// One checked byte read into flag.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref flag))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region MessageCodeRsp
    /// <summary>
    /// Payload is a single int, code.
    /// </summary>
    public class MessageCodeRsp : Logic
    {
        public const short MINOR_CMD = 70;

        public int code;

        public MessageCodeRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header followed by the int code.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.code);
        }

        /// <summary>
        /// Returns false only if the int cannot be read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref code))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region AfficheRsp
    /// <summary>
    /// Payload starts with a RakString and then two ints, so the string's encoded length decides
    /// where msgID begins.
    /// </summary>
    public class AfficheRsp : Logic
    {
        public const short MINOR_CMD = 71;

        /// <summary>
        /// Allocated at construction for in-place filling by Unserialize.
        /// </summary>
        public RakString name = new RakString();
        public int msgID;
        public int value;

        public AfficheRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes name first, then msgID and value.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.name);
            stream.WriteCompressed(this.msgID);
            stream.WriteCompressed(this.value);
        }

        /// <summary>
        /// The string is read first. If it fails, neither int is read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(name))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref msgID))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref value))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region ActiveOpenServerRsp
    /// <summary>
    /// Payload is three ints with no list or string.
    /// </summary>
    public class ActiveOpenServerRsp : Logic
    {
        public const short MINOR_CMD = 72;

        public int sevenLogin;
        public int rechargeNum;
        public int rechargeReward;

        public ActiveOpenServerRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes sevenLogin, rechargeNum, rechargeReward in that order.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.sevenLogin);
            stream.WriteCompressed(this.rechargeNum);
            stream.WriteCompressed(this.rechargeReward);
        }

        /// <summary>
        /// Three sequential checked int reads in the written order.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref sevenLogin))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref rechargeNum))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref rechargeReward))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region ActiveSevenLoginReq
    /// <summary>
    /// Payload is a single byte, day.
    /// </summary>
    public class ActiveSevenLoginReq : Logic
    {
        public const short MINOR_CMD = 73;

        public byte day;

        public ActiveSevenLoginReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then day.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.day);
        }

        /// <summary>
        /// One checked byte read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref day))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region ActiveCumulativeRechargeReq
    /// <summary>
    /// Payload is a single int, id.
    /// </summary>
    public class ActiveCumulativeRechargeReq : Logic
    {
        public const short MINOR_CMD = 74;

        public int id;

        public ActiveCumulativeRechargeReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then id.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.id);
        }

        /// <summary>
        /// One checked int read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region AppaleRechargeReq
    /// <summary>
    /// Payload is one RakString, base64code, and nothing else.
    /// </summary>
    public class AppaleRechargeReq : Logic
    {
        public const short MINOR_CMD = 75;

        /// <summary>
        /// Allocated at construction so it can be filled in place.
        /// </summary>
        public RakString base64code = new RakString();

        public AppaleRechargeReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then the single string field.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.base64code);
        }

        /// <summary>
        /// Succeeds exactly when the string read succeeds.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(base64code))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region AppaleRechargeRsp
    /// <summary>
    /// Payload is a single byte, code.
    /// </summary>
    public class AppaleRechargeRsp : Logic
    {
        public const short MINOR_CMD = 76;

        public byte code;

        public AppaleRechargeRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then code as a compressed byte.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.code);
        }

        /// <summary>
        /// One checked byte read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref code))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankUnlockReq
    /// <summary>
    /// Payload is a byte, type, followed by an int, tankID.
    /// </summary>
    public class TankUnlockReq : Logic
    {
        public const short MINOR_CMD = 77;

        public byte type;
        public int tankID;

        public TankUnlockReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// type is written before tankID, and the reader uses the same order.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.type);
            stream.WriteCompressed(this.tankID);
        }

        /// <summary>
        /// If the byte fails, tankID is not read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref type))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref tankID))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankDevListRsp
    /// <summary>
    /// Carries a counted list of ints, named info.
    /// </summary>
    public class TankDevListRsp : Logic
    {
        public const short MINOR_CMD = 78;

        /// <summary>
        /// Same name as the local declared in Unserialize, which is why that method adds through
        /// this.info.
        /// </summary>
        public List<int> info = new List<int>();

        public TankDevListRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // The count goes out as a short, followed by each int.
            stream.WriteCompressed((short)info.Count);
            for (int i = 0; i < info.Count; i++)
            {
                stream.WriteCompressed(info[i]);
            }
        }

        /// <summary>
        /// Reads the count, rejects values over 10000, then appends each int to the field list.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            // This local hides the list field of the same name inside the method. Without the this
            // qualifier below, Add would be resolved on the int.
            int info = 0;
            if (count > 0)
            {
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    if (false == stream.ReadCompressed(ref info))
                    {
                        return false;
                    }
                    // The qualifier selects the field list; the value is copied in, so reusing the
                    // local is harmless.
                    this.info.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region ReconnectSetIPReq
    /// <summary>
    /// Header-only request, wire form 3 then 79.
    /// </summary>
    public class ReconnectSetIPReq : Logic
    {
        public const short MINOR_CMD = 79;

        public ReconnectSetIPReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes only the command values.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
        }

        /// <summary>
        /// Nothing to read; always returns true.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            return true;
        }
    }
    #endregion

    #region PlayerLogoutReq
    /// <summary>
    /// Payload is a single int, uid.
    /// </summary>
    public class PlayerLogoutReq : Logic
    {
        public const short MINOR_CMD = 80;

        public int uid;

        public PlayerLogoutReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then uid.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.uid);
        }

        /// <summary>
        /// One checked int read into uid.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref uid))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankEquipBuyReqRsp
    /// <summary>
    /// Payload is two ints, tankid then id.
    /// </summary>
    public class TankEquipBuyReqRsp : Logic
    {
        public const short MINOR_CMD = 81;

        public int tankid;
        public int id;

        public TankEquipBuyReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// tankid first, id second; the reader must use the same order.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.tankid);
            stream.WriteCompressed(this.id);
        }

        /// <summary>
        /// If tankid fails, id is not read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref tankid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankEquipSetReqRsp
    /// <summary>
    /// Payload is an int followed by a counted int list, so the list length is only known after
    /// tankid has been read.
    /// </summary>
    public class TankEquipSetReqRsp : Logic
    {
        public const short MINOR_CMD = 82;

        public int tankid;
        /// <summary>
        /// Name shared with the local in Unserialize, hence the this qualifier there.
        /// </summary>
        public List<int> info = new List<int>();

        public TankEquipSetReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // tankid goes before the count, so the list starts after it in the stream.
            stream.WriteCompressed(this.tankid);
            stream.WriteCompressed((short)info.Count);
            for (int i = 0; i < info.Count; i++)
            {
                stream.WriteCompressed(info[i]);
            }
        }

        /// <summary>
        /// Reads tankid, then the count, then each int. A count over 10000 returns false with
        /// tankid already set.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref tankid))
            {
                return false;
            }
            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            // Hides the list field of the same name within this method, so the field is reached
            // through this.
            int info = 0;
            if (count > 0)
            {
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    if (false == stream.ReadCompressed(ref info))
                    {
                        return false;
                    }
                    // Appends a copy of the value just read to the field list.
                    this.info.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region PlayerClanBaseInfoRsp
    /// <summary>
    /// Seven fields: two ints, a byte, two RakStrings and two ints. The strings sit in the middle,
    /// so the score fields' positions depend on the string lengths.
    /// </summary>
    public class PlayerClanBaseInfoRsp : Logic
    {
        public const short MINOR_CMD = 83;

        public int uid;
        public int clanID;
        public byte head;
        /// <summary>
        /// Both strings are allocated at construction so the reads can fill them in place.
        /// </summary>
        public RakString name = new RakString();
        public RakString shortName = new RakString();
        public int totalScore;
        public int score;

        public PlayerClanBaseInfoRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Order is uid, clanID, head, name, shortName, totalScore, score. Reordering on one side
        /// only would misread every later field.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.uid);
            stream.WriteCompressed(this.clanID);
            stream.WriteCompressed(this.head);
            stream.WriteCompressed(this.name);
            stream.WriteCompressed(this.shortName);
            stream.WriteCompressed(this.totalScore);
            stream.WriteCompressed(this.score);
        }

        /// <summary>
        /// Seven checked reads in the written order. The first failure leaves the remaining fields
        /// unchanged.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref uid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref clanID))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref head))
            {
                return false;
            }
            // The string reads pass the objects, not refs, and fill their contents in place.
            if (false == stream.ReadCompressed(name))
            {
                return false;
            }
            if (false == stream.ReadCompressed(shortName))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref totalScore))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref score))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region PlayerRenameReq
    /// <summary>
    /// Payload is an int, uid, and a RakString, name.
    /// </summary>
    public class PlayerRenameReq : Logic
    {
        public const short MINOR_CMD = 84;

        public int uid;
        public RakString name = new RakString();

        public PlayerRenameReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// uid is written before name.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.uid);
            stream.WriteCompressed(this.name);
        }

        /// <summary>
        /// Reads uid, then name in place. A failed uid read skips name.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref uid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(name))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region PlayerRenameRsp
    /// <summary>
    /// Begins with the same uid and name as PlayerRenameReq and adds a trailing byte, code.
    /// </summary>
    public class PlayerRenameRsp : Logic
    {
        public const short MINOR_CMD = 85;

        public int uid;
        public RakString name = new RakString();
        public byte code;

        public PlayerRenameRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes uid, name and then code after the header.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.uid);
            stream.WriteCompressed(this.name);
            stream.WriteCompressed(this.code);
        }

        /// <summary>
        /// Three checked reads in the written order, with the string filled in place.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref uid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(name))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref code))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankQuickDevReqRsp
    /// <summary>
    /// Payload is a single int, tankid.
    /// </summary>
    public class TankQuickDevReqRsp : Logic
    {
        public const short MINOR_CMD = 86;

        public int tankid;

        public TankQuickDevReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then tankid.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.tankid);
        }

        /// <summary>
        /// One checked int read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref tankid))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region TankStrengthenGainReqRsp
    /// <summary>
    /// Payload is an int, tankid, followed by a byte, type.
    /// </summary>
    public class TankStrengthenGainReqRsp : Logic
    {
        public const short MINOR_CMD = 87;

        public int tankid;
        public byte type;

        public TankStrengthenGainReqRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// tankid goes before type, matching the read order.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.tankid);
            stream.WriteCompressed(this.type);
        }

        /// <summary>
        /// If tankid fails, type is left unread.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref tankid))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref type))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region ActiveInfoRsp
    /// <summary>
    /// Carries a counted list of ActiveInfo records, named info.
    /// </summary>
    public class ActiveInfoRsp : Logic
    {
        public const short MINOR_CMD = 88;

        /// <summary>
        /// Shares its name with the loop local in Unserialize, so that method adds through
        /// this.info.
        /// </summary>
        public List<ActiveInfo> info = new List<ActiveInfo>();

        public ActiveInfoRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            // The short count precedes the records, and each ActiveInfo serializes itself.
            stream.WriteCompressed((short)info.Count);
            for (int i = 0; i < info.Count; i++)
            {
                info[i].Serialize(stream);
            }
        }

        /// <summary>
        /// Decodes up to 10000 ActiveInfo records and appends them to the field list without
        /// clearing it.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            short count = 0;
            if (false == stream.ReadCompressed(ref count))
            {
                return false;
            }
            if (count > 0)
            {
                if (count > 10000)
                {
                    return false;
                }
                for (short i = 0; i < count; i++)
                {
                    // This local hides the list field inside the loop, so the field must be
                    // reached through this when adding.
                    ActiveInfo info = new ActiveInfo();
                    // A record that fails to decode stops the loop with false; records already
                    // added remain.
                    if (false == info.Unserialize(stream))
                    {
                        return false;
                    }
                    this.info.Add(info);
                }
            }

            return true;
        }
    }
    #endregion

    #region ActiveRewardReq
    /// <summary>
    /// Payload is a single int, id.
    /// </summary>
    public class ActiveRewardReq : Logic
    {
        public const short MINOR_CMD = 89;

        public int id;

        public ActiveRewardReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Header, then id.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.id);
        }

        /// <summary>
        /// One checked int read.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref id))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region CustomQuickBattleReq
    /// <summary>
    /// Payload is a short, an int and a short. The two shorts are written with the short overload,
    /// so their types must stay matched on both sides.
    /// </summary>
    public class CustomQuickBattleReq : Logic
    {
        public const short MINOR_CMD = 90;

        public short battleType;
        public int battleID;
        public short AICount;
        public CustomQuickBattleReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Order is battleType, battleID, AICount.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.battleType);
            stream.WriteCompressed(this.battleID);
            stream.WriteCompressed(this.AICount);
        }

        /// <summary>
        /// Three checked reads in the written order. A failure stops before the later fields.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {
            if (false == stream.ReadCompressed(ref battleType))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref battleID))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref AICount))
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    #region AdvertisementsRewardReq
    /// <summary>
    /// Header-only request, wire form 3 then 91.
    /// </summary>
    public class AdvertisementsRewardReq : Logic
    {
        public const short MINOR_CMD = 91;

        public AdvertisementsRewardReq()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes only the command values.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
        }

        /// <summary>
        /// No payload follows the header; always returns true.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            return true;
        }
    }
    #endregion

    #region AdvertisementsInfoRsp
    /// <summary>
    /// Payload is three ints: times, reaminTime and gold.
    /// </summary>
    public class AdvertisementsInfoRsp : Logic
    {
        public const short MINOR_CMD = 92;

        public int times;
        public int reaminTime;
        public int gold;

        public AdvertisementsInfoRsp()
        {
            majorCmd = 3;
            minorCmd = MINOR_CMD;
        }

        /// <summary>
        /// Writes the three ints in the order times, reaminTime, gold.
        /// </summary>
        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed(this.majorCmd);
            stream.WriteCompressed(this.minorCmd);
            stream.WriteCompressed(this.times);
            stream.WriteCompressed(this.reaminTime);
            stream.WriteCompressed(this.gold);
        }

        /// <summary>
        /// Reads the three ints in the written order. The first failed read returns false and
        /// leaves the later fields as they were.
        /// </summary>
        public override bool Unserialize(BitStream stream)
        {

            if (false == stream.ReadCompressed(ref times))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref reaminTime))
            {
                return false;
            }
            if (false == stream.ReadCompressed(ref gold))
            {
                return false;
            }

            return true;
        }
    }
    #endregion
}
