/*
 * Defines a protobuf-net request with two required unsigned fields: a tank ID on tag 1 and a type
 * on tag 2. It also keeps storage for unknown tags.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TankRepairReq")]
    public class TankRepairReq : global::ProtoBuf.IExtensible
    {
        public TankRepairReq() { }

        private uint _tankid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint tankid
        {
            get { return _tankid; }
            set { _tankid = value; }
        }
        /// <summary>
        /// Both fields are required, so even a request with tankid and type both at 0 sends 4
        /// bytes: two one-byte keys and two one-byte values.
        /// </summary>
        private uint _type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
