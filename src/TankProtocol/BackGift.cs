/*
 * Protobuf message carrying an item id and a count as two required unsigned varint fields at tags
 * 1 and 2; SendGiftPilotRsp holds these as its repeated backGift entries.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BackGift")]
  public partial class BackGift : global::ProtoBuf.IExtensible
  {
    public BackGift() {}
    
    private uint _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private uint _itemNum;
    /// <summary>
    /// IsRequired makes protobuf-net write this tag even when the count is 0, so a zero count still
    /// appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
