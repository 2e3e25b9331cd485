/*
 * Protobuf message with three required unsigned varint fields: pilotId at tag 1, itemId at tag 2
 * and itemNum at tag 3. The item pair uses the same names as in BackGift, but at tags 2 and 3
 * instead of 1 and 2.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SentGiftPilotReq")]
  public partial class SentGiftPilotReq : global::ProtoBuf.IExtensible
  {
    public SentGiftPilotReq() {}
    
    private uint _pilotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pilotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pilotId
    {
      get { return _pilotId; }
      set { _pilotId = value; }
    }
    private uint _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private uint _itemNum;
    /// <summary>
    /// Small counts stay compact: a varint uses one byte for values 0 to 127 and two bytes for 128
    /// to 16383.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
