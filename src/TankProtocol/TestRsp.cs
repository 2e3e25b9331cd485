/*
 * Defines a protobuf-net message with one required string on field 1, sent as length-prefixed
 * UTF-8, plus storage for unknown tags.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TestRsp")]
    public class TestRsp : global::ProtoBuf.IExtensible
    {
        public TestRsp() { }

        /// <summary>
        /// An empty string is still written because the field is required: tag 1 with length 0, two
        /// bytes in all.
        /// </summary>
        private string _str;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"str", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string str
        {
            get { return _str; }
            set { _str = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
