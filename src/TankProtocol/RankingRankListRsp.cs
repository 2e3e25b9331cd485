/*
 * Defines a protobuf-net message that repeats RankingRankListReq's type, offset and limit under
 * tags 1 to 3 and adds a list of RankingRankData rows at tag 4. Because the first three tags
 * match, the request's fields decode directly into this type, while this type's info rows would be
 * kept as unknown data by a request reader.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// RankingRankListRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingRankListRsp")]
    public class RankingRankListRsp : ProtoBuf.IExtensible
    {
        public RankingRankListRsp() {}
        
        private uint _type;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private uint _offset;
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
        /// <summary>
        /// The list is get-only and starts empty. Each row is written as its own tag 4 nested
        /// message in list order, and decoding appends rows in the order they arrive. Nothing here
        /// checks the row count against limit.
        /// </summary>
        private readonly List<TankProtocol.RankingRankData> _info = new List<TankProtocol.RankingRankData>();
        [ProtoBuf.ProtoMember(4, Name = @"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.RankingRankData> info
        {
            get { return _info; }
        }
  
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
