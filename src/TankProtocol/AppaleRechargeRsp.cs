/*
 * Defines a protobuf-net message with one unsigned state value on field 1, plus storage for any
 * unknown tags read from the wire.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AppaleRechargeRsp")]
    public class AppaleRechargeRsp : global::ProtoBuf.IExtensible
    {
        public AppaleRechargeRsp() { }

        private uint _state;
        /// <summary>
        /// Because the field is required, state is written even when it is 0. As a plain varint,
        /// values from 0 to 127 take one byte and 128 takes two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
