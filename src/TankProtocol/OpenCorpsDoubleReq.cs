/*
 * Defines a protobuf-net message with one required unsigned integer, count, under tag 1. It is
 * written as a varint even when it is zero.
 */
using System;
using ProtoBuf;
// OpenCorpsDoubleReq
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"OpenCorpsDoubleReq")]
    public class OpenCorpsDoubleReq : ProtoBuf.IExtensible
    {
        public OpenCorpsDoubleReq() {}
        
        private uint _count;
        /// <summary>
        /// No range is checked here. A count of 0 is written just like any other value, and 300
        /// takes two varint bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
