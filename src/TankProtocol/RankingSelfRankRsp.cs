/*
 * Defines a protobuf-net message with two repeated lists: RankingSelfRankData entries at tag 1 and
 * RankingChampionRankData entries at tag 2. Each entry is nested as a length-prefixed message, and
 * either list may be empty, in which case its tag is absent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// RankingSelfRankRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingSelfRankRsp")]
    public class RankingSelfRankRsp : ProtoBuf.IExtensible
    {
        public RankingSelfRankRsp() {}
        private readonly List<TankProtocol.RankingSelfRankData> _self = new List<TankProtocol.RankingSelfRankData>();
        [ProtoBuf.ProtoMember(1, Name = @"self", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.RankingSelfRankData> self
        {
            get { return _self; }
        }
  
        /// <summary>
        /// Both lists are get-only and start empty, so decoding appends to them. Nothing here links
        /// the count of champion entries to the count of self entries.
        /// </summary>
        private readonly List<TankProtocol.RankingChampionRankData> _champion = new List<TankProtocol.RankingChampionRankData>();
        [ProtoBuf.ProtoMember(2, Name = @"champion", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.RankingChampionRankData> champion
        {
            get { return _champion; }
        }
  
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
