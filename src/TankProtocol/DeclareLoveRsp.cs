/*
 * Protobuf message with a required unsigned errorCode at tag 1 and a repeated list of PilotIdFavor
 * entries at tag 2.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeclareLoveRsp")]
  public partial class DeclareLoveRsp : global::ProtoBuf.IExtensible
  {
    public DeclareLoveRsp() {}
    
    private uint _errorCode;
    /// <summary>
    /// Required, so even a value of 0 is written to the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Allocated once with no setter. An empty list adds no bytes, and decoding adds one
    /// PilotIdFavor for each tag 2 entry found.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TankProtocol.PilotIdFavor> _pilotFavor = new global::System.Collections.Generic.List<TankProtocol.PilotIdFavor>();
    [global::ProtoBuf.ProtoMember(2, Name=@"pilotFavor", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TankProtocol.PilotIdFavor> pilotFavor
    {
      get { return _pilotFavor; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
