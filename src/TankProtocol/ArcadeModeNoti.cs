/*
 * Defines a protobuf-net message with one unsigned arcadeId on field 1, plus storage for any
 * unknown tags read from the wire.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ArcadeModeNoti")]
    public class ArcadeModeNoti : global::ProtoBuf.IExtensible
    {
        public ArcadeModeNoti() { }

        private uint _arcadeId;
        /// <summary>
        /// Because the field is required, arcadeId is sent even when it is 0, so a reader can't
        /// tell "not set" apart from a real 0. A value of 200 takes two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"arcadeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint arcadeId
        {
            get { return _arcadeId; }
            set { _arcadeId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
