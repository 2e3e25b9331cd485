/*
 * Protobuf message holding a repeated list of CoatingData at tag 1, each entry written as its own
 * length-prefixed embedded message.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CoatingInfoRsp")]
  public partial class CoatingInfoRsp : global::ProtoBuf.IExtensible
  {
    public CoatingInfoRsp() {}
    
    /// <summary>
    /// Never null, because the list is allocated here and has no setter; callers fill or clear it
    /// in place, and decoding appends to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TankProtocol.CoatingData> _list = new global::System.Collections.Generic.List<TankProtocol.CoatingData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TankProtocol.CoatingData> list
    {
      get { return _list; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
