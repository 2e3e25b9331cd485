/*
 * Protobuf message with four required unsigned varint fields at tags 1 to 4: pilotId, addFavor,
 * touchneedtime and touchremainCount. Its first two tags match the pilotId and addFavor layout of
 * SendGiftPilotRsp.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TouchPilotRsp")]
  public partial class TouchPilotRsp : global::ProtoBuf.IExtensible
  {
    public TouchPilotRsp() {}
    
    private uint _pilotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pilotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pilotId
    {
      get { return _pilotId; }
      set { _pilotId = value; }
    }
    private uint _addFavor;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"addFavor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint addFavor
    {
      get { return _addFavor; }
      set { _addFavor = value; }
    }
    /// <summary>
    /// Each field is written as a varint whether or not it is 0; for example, a value of 300 needs
    /// 9 bits and so takes two bytes.
    /// </summary>
    private uint _touchneedtime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"touchneedtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint touchneedtime
    {
      get { return _touchneedtime; }
      set { _touchneedtime = value; }
    }
    /// <summary>
    /// As a uint, this count cannot go below 0; unchecked C# subtraction past 0 wraps to a large
    /// value instead.
    /// </summary>
    private uint _touchremainCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"touchremainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint touchremainCount
    {
      get { return _touchremainCount; }
      set { _touchremainCount = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
