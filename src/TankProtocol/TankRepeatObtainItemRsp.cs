/*
 * Defines a protobuf-net message with three required unsigned integers, tankdId, itemId and
 * itemNum, under tags 1 to 3. All three are always written as varints, zero included.
 */
using System;
using ProtoBuf;
// TankRepeatObtainItemRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"TankRepeatObtainItemRsp")]
    public class TankRepeatObtainItemRsp : ProtoBuf.IExtensible
    {
        public TankRepeatObtainItemRsp() {}
        
        private uint _tankdId;
        /// <summary>
        /// The Name string "tankdId" matches the property name. Only tag 1 matters to the binary
        /// encoding.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tankdId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint tankdId
        {
            get { return _tankdId; }
            set { _tankdId = value; }
        }
        private uint _itemId;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private uint _itemNum;
        /// <summary>
        /// itemNum has no range check. A value of 1000 takes two varint bytes, and 0 is still
        /// written because the field is required.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
