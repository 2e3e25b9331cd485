/*
 * Defines two independent protobuf-net messages. The request carries a battle ID and an item ID.
 * The response carries an item ID and an item count. Each class numbers its own tags from 1 and
 * keeps its own unknown-tag storage, so no state is shared between them.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UseBattleItemReq")]
    public class UseBattleItemReq : global::ProtoBuf.IExtensible
    {
        public UseBattleItemReq() { }

        /// <summary>
        /// Tag 1 here is battleid, while tag 1 in the response is itemid. The two types can't be
        /// read as each other, even though both hold two uints.
        /// </summary>
        private uint _battleid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint battleid
        {
            get { return _battleid; }
            set { _battleid = value; }
        }
        private uint _itemid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Every field is required, so a response with itemnum 0 still sends the count explicitly
    /// instead of leaving it out.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UseBattleItemRsp")]
    public class UseBattleItemRsp : global::ProtoBuf.IExtensible
    {
        public UseBattleItemRsp() { }

        /// <summary>
        /// A plain varint, so an item ID up to 127 takes one byte and up to 16383 takes two.
        /// </summary>
        private uint _itemid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }
        private uint _itemnum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemnum
        {
            get { return _itemnum; }
            set { _itemnum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
