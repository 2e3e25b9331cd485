/*
 * Protobuf message with two required unsigned varint fields, pilotId at tag 1 and part at tag 2.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TouchPilot")]
  public partial class TouchPilot : global::ProtoBuf.IExtensible
  {
    public TouchPilot() {}
    
    private uint _pilotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pilotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pilotId
    {
      get { return _pilotId; }
      set { _pilotId = value; }
    }
    private uint _part;
    /// <summary>
    /// Required, so part is written even when 0; on read it stays 0 if tag 2 is missing, since
    /// nothing else sets it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint part
    {
      get { return _part; }
      set { _part = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
