/*
 * Defines a protobuf-net message for one ranking entry. It holds unsigned integers type, uid,
 * avatarid, tankid and tankrank, raw name bytes at tag 3, and a repeated list of
 * RankingChampionPilotData at tag 7. Instances appear in RankingSelfRankRsp.champion. The scalar
 * fields are always written, while an empty pilot list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// RankingChampionRankData
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingChampionRankData")]
    public class RankingChampionRankData : ProtoBuf.IExtensible
    {
        public RankingChampionRankData() {}
        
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
        /// <summary>
        /// name travels as raw length-prefixed bytes. No text encoding is applied in this class, so
        /// whoever builds or reads the message decides how the bytes map to characters.
        /// </summary>
        private byte[] _name;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public byte[] name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _avatarid;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"avatarid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint avatarid
        {
            get { return _avatarid; }
            set { _avatarid = value; }
        }
        private uint _tankid;
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"tankid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint tankid
        {
            get { return _tankid; }
            set { _tankid = value; }
        }
        /// <summary>
        /// tankid and tankrank are independent uints. No link between them is enforced here.
        /// </summary>
        private uint _tankrank;
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"tankrank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint tankrank
        {
            get { return _tankrank; }
            set { _tankrank = value; }
        }
        /// <summary>
        /// The list is get-only and starts empty. Each pilot entry is written as its own tag 7
        /// nested message, so three pilots produce three tag 7 records, and decoding appends them
        /// in wire order.
        /// </summary>
        private readonly List<TankProtocol.RankingChampionPilotData> _pilot = new List<TankProtocol.RankingChampionPilotData>();
        [ProtoBuf.ProtoMember(7, Name = @"pilot", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.RankingChampionPilotData> pilot
        {
            get { return _pilot; }
        }
  
        /// <summary>
        /// Holds any tags beyond those declared here so they survive a decode and re-encode round
        /// trip.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
