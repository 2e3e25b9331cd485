/*
 * Defines a protobuf-net record of fifteen required unsigned counters for one player in a PVP
 * battle, identified by user and tank. BattlePvpResultRsp carries a list of these in scoreinfos,
 * so changing a tag here changes the layout of every entry in that list. No field can hold a
 * negative number.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattlePVPScoreInfo")]
    public class BattlePVPScoreInfo : global::ProtoBuf.IExtensible
    {
        public BattlePVPScoreInfo() { }

        /// <summary>
        /// Every field is required and written even at 0. So an all-zero record takes 30 bytes:
        /// fifteen one-byte keys and fifteen one-byte values.
        /// </summary>
        private uint _userID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint userID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        private uint _tankID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"tankID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint tankID
        {
            get { return _tankID; }
            set { _tankID = value; }
        }
        private uint _tankType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"tankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint tankType
        {
            get { return _tankType; }
            set { _tankType = value; }
        }
        /// <summary>
        /// A plain varint grows by one byte for every seven bits of value. For example, a hurt of
        /// 300 takes two bytes and 20000 takes three.
        /// </summary>
        private uint _hurt;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"hurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint hurt
        {
            get { return _hurt; }
            set { _hurt = value; }
        }
        private uint _kill;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint kill
        {
            get { return _kill; }
            set { _kill = value; }
        }
        private uint _honor;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint honor
        {
            get { return _honor; }
            set { _honor = value; }
        }
        private uint _dead;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"dead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dead
        {
            get { return _dead; }
            set { _dead = value; }
        }
        private uint _point;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint point
        {
            get { return _point; }
            set { _point = value; }
        }
        private uint _freeReviveCount;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"freeReviveCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint freeReviveCount
        {
            get { return _freeReviveCount; }
            set { _freeReviveCount = value; }
        }
        private uint _expendReviveCount;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"expendReviveCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint expendReviveCount
        {
            get { return _expendReviveCount; }
            set { _expendReviveCount = value; }
        }
        private uint _assistant;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"assistant", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint assistant
        {
            get { return _assistant; }
            set { _assistant = value; }
        }
        private uint _award;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint award
        {
            get { return _award; }
            set { _award = value; }
        }
        private uint _vip;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint vip
        {
            get { return _vip; }
            set { _vip = value; }
        }
        /// <summary>
        /// The largest uint, 4294967295, takes five varint bytes. So a record can be at most 90
        /// bytes: fifteen one-byte keys plus fifteen five-byte values.
        /// </summary>
        private uint _extraItemID;
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"extraItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint extraItemID
        {
            get { return _extraItemID; }
            set { _extraItemID = value; }
        }
        /// <summary>
        /// Tag 15 is the last tag whose key fits in one byte; a sixteenth field would need a
        /// two-byte key.
        /// </summary>
        private uint _extraItemCount;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"extraItemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint extraItemCount
        {
            get { return _extraItemCount; }
            set { _extraItemCount = value; }
        }
        /// <summary>
        /// Holds any tag other than 1 to 15 found while reading, and writes it back out when the
        /// record is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
