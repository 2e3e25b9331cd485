/*
 * Defines a protobuf-net message with one required unsigned integer, roletime, under tag 1. A
 * value of zero is still written because the field is required.
 */
using System;
using ProtoBuf;
// CreateRoleTime
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"CreateRoleTime")]
    public class CreateRoleTime : ProtoBuf.IExtensible
    {
        public CreateRoleTime() {}
        
        private uint _roletime;
        /// <summary>
        /// As a varint, a roletime up to 127 fits in one byte, and the uint maximum 4294967295
        /// needs five.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roletime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint roletime
        {
            get { return _roletime; }
            set { _roletime = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
