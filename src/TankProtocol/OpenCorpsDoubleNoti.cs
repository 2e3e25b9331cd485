/*
 * Defines a protobuf-net message with one required unsigned integer, noti, under tag 1. It is
 * written as a varint even when it is zero.
 */
using System;
using ProtoBuf;
// OpenCorpsDoubleNoti
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"OpenCorpsDoubleNoti")]
    public class OpenCorpsDoubleNoti : ProtoBuf.IExtensible
    {
        public OpenCorpsDoubleNoti() {}
        
        private uint _noti;
        /// <summary>
        /// Field number 1 is the only thing that links this value to a peer's encoding. The Name
        /// given here does not appear in the binary form.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"noti", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint noti
        {
            get { return _noti; }
            set { _noti = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
