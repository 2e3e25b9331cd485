/*
 * Defines a protobuf-net message with one string on field 1. The string is sent as length-prefixed
 * UTF-8 text, and any tags the class doesn't define are kept so they can be written out again.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AppaleRechargeReq")]
    public class AppaleRechargeReq : global::ProtoBuf.IExtensible
    {
        public AppaleRechargeReq() { }

        private string _base64code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"base64code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string base64code
        {
            get { return _base64code; }
            set { _base64code = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net requests it with createIfMissing set, so a message with no
        /// unknown tags never allocates it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
