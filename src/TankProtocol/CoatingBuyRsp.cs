/*
 * Protobuf message wrapping a single CoatingData as required field 1, encoded as a length-prefixed
 * embedded message.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CoatingBuyRsp")]
  public partial class CoatingBuyRsp : global::ProtoBuf.IExtensible
  {
    public CoatingBuyRsp() {}
    
    /// <summary>
    /// Null until assigned or read; if an incoming message has no tag 1, it stays null.
    /// </summary>
    private TankProtocol.CoatingData _info;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TankProtocol.CoatingData info
    {
      get { return _info; }
      set { _info = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
