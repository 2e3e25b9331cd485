/*
 * Defines two protobuf-net messages. The request has four required unsigned fields for a tank, a
 * position, an item and a count. The response carries a list of those same request records.
 * Because the response reuses the request type, any field added to BattleItemSetReq also appears
 * in every entry of a response.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TankProtocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattleItemSetReq")]
    public class BattleItemSetReq : global::ProtoBuf.IExtensible
    {
        public BattleItemSetReq() { }

        private uint _tankid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint tankid
        {
            get { return _tankid; }
            set { _tankid = value; }
        }
        private uint _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private uint _itemid;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }
        private uint _itemnum;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"itemnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemnum
        {
            get { return _itemnum; }
            set { _itemnum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattleItemSetRsp")]
    public class BattleItemSetRsp : global::ProtoBuf.IExtensible
    {
        public BattleItemSetRsp() { }

        /// <summary>
        /// The list is created once and is readonly, so info is never null. protobuf-net fills it
        /// by adding decoded entries, so merging into an existing object appends to the list
        /// instead of replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BattleItemSetReq> _info = new global::System.Collections.Generic.List<BattleItemSetReq>();
        /// <summary>
        /// The field is not required: an empty list writes nothing. Each entry is written as its
        /// own length-delimited tag-1 record. An all-zero entry takes 10 bytes: one key byte, one
        /// length byte and 8 bytes of fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BattleItemSetReq> info
        {
            get { return _info; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
