/*
 * Defines a protobuf-net message for one row of a ranking list. It holds uid, raw name bytes,
 * avatarid, score, wins and total under tags 1 to 6, and it is the element type of
 * RankingRankListRsp.info. Every field is required, so each row always carries all six.
 */
using System;
using ProtoBuf;
// RankingRankData
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingRankData")]
    public class RankingRankData : ProtoBuf.IExtensible
    {
        public RankingRankData() {}
        
        private uint _uid;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// name is sent as raw bytes with no text decoding here. Callers must agree on how to turn
        /// the bytes into text.
        /// </summary>
        private byte[] _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public byte[] name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _avatarid;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"avatarid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint avatarid
        {
            get { return _avatarid; }
            set { _avatarid = value; }
        }
        /// <summary>
        /// score is tag 4 here but tag 3 in RankingSelfRankData. The two types cannot be decoded as
        /// each other even though they share field names.
        /// </summary>
        private uint _score;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }
        /// <summary>
        /// wins and total are stored and encoded separately. Nothing in this class keeps wins at or
        /// below total.
        /// </summary>
        private uint _wins;
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"wins", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint wins
        {
            get { return _wins; }
            set { _wins = value; }
        }
        private uint _total;
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"total", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint total
        {
            get { return _total; }
            set { _total = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
