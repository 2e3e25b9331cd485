/*
 * Defines a protobuf-net message carrying type, offset and limit as required unsigned integers
 * under tags 1 to 3. RankingRankListRsp repeats the same three fields under the same tags before
 * its list.
 */
using System;
using ProtoBuf;
// RankingRankListReq
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingRankListReq")]
    public class RankingRankListReq : ProtoBuf.IExtensible
    {
        public RankingRankListReq() {}
        
        private uint _type;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private uint _offset;
        /// <summary>
        /// offset and limit are plain uints with no checks here. A limit of 0 is still written
        /// because the field is required.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"offset", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
        private uint _limit;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"limit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
