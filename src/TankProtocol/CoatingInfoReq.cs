/*
 * Empty protobuf message with no fields of its own; anything it carries on the wire comes from
 * extension data it holds.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CoatingInfoReq")]
  public partial class CoatingInfoReq : global::ProtoBuf.IExtensible
  {
    public CoatingInfoReq() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
