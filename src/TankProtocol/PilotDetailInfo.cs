/*
 * Defines a protobuf-net message mixing six required unsigned integers with three repeated uint
 * lists. mId, id, rank, pilotLv and curExp are at tags 1 to 5, majorLv, skill and skillExp are at
 * tags 6 to 8, and favorPoint is at tag 9. The required scalars are always written, while an empty
 * list writes nothing. Instances also appear as elements of GetPilotDetailInfoRsp.detail.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// PilotDetailInfo
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"PilotDetailInfo")]
    public class PilotDetailInfo : ProtoBuf.IExtensible
    {
        public PilotDetailInfo() {}
        
        private uint _mId;
        /// <summary>
        /// mId and id are separate fields at tags 1 and 2. Nothing here relates one to the other.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint mId
        {
            get { return _mId; }
            set { _mId = value; }
        }
        private uint _id;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _rank;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private uint _pilotLv;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"pilotLv", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint pilotLv
        {
            get { return _pilotLv; }
            set { _pilotLv = value; }
        }
        private uint _curExp;
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"curExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint curExp
        {
            get { return _curExp; }
            set { _curExp = value; }
        }
        /// <summary>
        /// Without IsPacked, each element is written with its own tag 6 header. Three small values
        /// such as 1, 2 and 3 therefore take six bytes. The list is get-only, so decoding appends
        /// to the list the instance already holds.
        /// </summary>
        private readonly List<uint> _majorLv = new List<uint>();
        [ProtoBuf.ProtoMember(6, Name = @"majorLv", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> majorLv
        {
            get { return _majorLv; }
        }
  
        /// <summary>
        /// skill and skillExp are encoded and decoded as independent lists. Nothing in this class
        /// keeps their lengths equal or pairs an element of one with an element of the other.
        /// </summary>
        private readonly List<uint> _skill = new List<uint>();
        [ProtoBuf.ProtoMember(7, Name = @"skill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> skill
        {
            get { return _skill; }
        }
  
        private readonly List<uint> _skillExp = new List<uint>();
        [ProtoBuf.ProtoMember(8, Name = @"skillExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> skillExp
        {
            get { return _skillExp; }
        }
  
        /// <summary>
        /// favorPoint sits at tag 9, after the lists. Field order on the wire follows tag numbers,
        /// not declaration order.
        /// </summary>
        private uint _favorPoint;
        [ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"favorPoint", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint favorPoint
        {
            get { return _favorPoint; }
            set { _favorPoint = value; }
        }
        /// <summary>
        /// Keeps tags this contract does not declare, such as fields a newer peer may add beyond
        /// tag 9, and writes them back on the next serialization.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
