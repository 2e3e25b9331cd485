/*
 * Defines a protobuf-net message with one unsigned battleId on field 1, plus storage for unknown
 * tags.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattleQuitMsg")]
    public class BattleQuitMsg : global::ProtoBuf.IExtensible
    {
        public BattleQuitMsg() { }

        /// <summary>
        /// Because the field is required, battleId is sent even when it is 0. So an all-zero
        /// message still takes two bytes: one for the key and one for the value.
        /// </summary>
        private uint _battleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint battleId
        {
            get { return _battleId; }
            set { _battleId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
