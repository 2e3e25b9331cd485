using System;
using ProtoBuf;
// QuickMatchRsp
namespace TankProtocol
{
    /// <summary>
    /// Matchmaking reply. Both fields are required, so the peer always sees a battleId and
    /// roomType, even when zero.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"QuickMatchRsp")]
    public class QuickMatchRsp : ProtoBuf.IExtensible
    {
        public QuickMatchRsp() {}
        
        private uint _battleId;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint battleId
        {
            get { return _battleId; }
            set { _battleId = value; }
        }
        private uint _roomType;
        /// <summary>
        /// The room type is a plain unsigned code. Its values are defined elsewhere.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"roomType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint roomType
        {
            get { return _roomType; }
            set { _roomType = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
