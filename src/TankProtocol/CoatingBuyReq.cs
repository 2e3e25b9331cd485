/*
 * Protobuf message with two required unsigned fields, id at tag 1 and index at tag 2, each written
 * as a varint.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CoatingBuyReq")]
  public partial class CoatingBuyReq : global::ProtoBuf.IExtensible
  {
    public CoatingBuyReq() {}
    
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _index;
    /// <summary>
    /// Tag numbers, not property names, identify fields on the wire, so the 1 and 2 here must match
    /// the peer's schema.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index
    {
      get { return _index; }
      set { _index = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
