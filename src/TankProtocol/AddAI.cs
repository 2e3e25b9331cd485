/*
 * Empty protobuf message with no fields of its own; any unknown fields met while reading are
 * stored in its extension object.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AddAI")]
  public partial class AddAI : global::ProtoBuf.IExtensible
  {
    public AddAI() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
