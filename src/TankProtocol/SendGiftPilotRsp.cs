/*
 * Protobuf message with required unsigned pilotId and addFavor at tags 1 and 2, followed by a
 * repeated list of BackGift messages at tag 3, each carrying an item id and a count.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendGiftPilotRsp")]
  public partial class SendGiftPilotRsp : global::ProtoBuf.IExtensible
  {
    public SendGiftPilotRsp() {}
    
    private uint _pilotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pilotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pilotId
    {
      get { return _pilotId; }
      set { _pilotId = value; }
    }
    private uint _addFavor;
    /// <summary>
    /// As an unsigned varint, addFavor cannot carry a negative value; 0 is still written because
    /// the member is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"addFavor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint addFavor
    {
      get { return _addFavor; }
      set { _addFavor = value; }
    }
    /// <summary>
    /// Created empty and never replaced; each BackGift is written as its own tag 3 embedded
    /// message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TankProtocol.BackGift> _backGift = new global::System.Collections.Generic.List<TankProtocol.BackGift>();
    [global::ProtoBuf.ProtoMember(3, Name=@"backGift", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TankProtocol.BackGift> backGift
    {
      get { return _backGift; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
