/*
 * Protobuf message with the same three required unsigned fields and tags as CoatingEquipOptionReq:
 * type at 1, tankid at 2 and coatingid at 3, all varint-encoded. Bytes produced by either type
 * therefore decode into the other.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CoatingEquipOptionRsp")]
  public partial class CoatingEquipOptionRsp : global::ProtoBuf.IExtensible
  {
    public CoatingEquipOptionRsp() {}
    
    private uint _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    private uint _tankid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tankid
    {
      get { return _tankid; }
      set { _tankid = value; }
    }
    /// <summary>
    /// Decoded values go straight into the backing field with no range check, so any uint from 0 to
    /// 4294967295 is accepted.
    /// </summary>
    private uint _coatingid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"coatingid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint coatingid
    {
      get { return _coatingid; }
      set { _coatingid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
