/*
 * Defines a protobuf-net message with type, uid, score, rank, wins and total as required unsigned
 * integers under tags 1 to 6. It is the element type of RankingSelfRankResp.self. Compared with
 * RankingRankData it has no name or avatarid and adds type and rank, so its tag numbers differ for
 * fields with the same names.
 */
using System;
using ProtoBuf;
// RankingSelfRankData
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingSelfRankData")]
    public class RankingSelfRankData : ProtoBuf.IExtensible
    {
        public RankingSelfRankData() {}
        
        private uint _type;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private uint _uid;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private uint _score;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }
        /// <summary>
        /// rank is a plain uint with no range. A value of 0 is written like any other.
        /// </summary>
        private uint _rank;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private uint _wins;
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"wins", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint wins
        {
            get { return _wins; }
            set { _wins = value; }
        }
        /// <summary>
        /// total at tag 6 is independent of wins at tag 5. No relation between them is enforced.
        /// </summary>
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
