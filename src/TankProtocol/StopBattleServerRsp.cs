/*
 * Protobuf message declaring no fields; it carries only the unknown fields its extension object
 * keeps from reading.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StopBattleServerRsp")]
  public partial class StopBattleServerRsp : global::ProtoBuf.IExtensible
  {
    public StopBattleServerRsp() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
