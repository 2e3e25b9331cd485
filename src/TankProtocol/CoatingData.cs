/*
 * Protobuf message describing one coating with three required unsigned varint fields (id, day and
 * time) and a repeated list of unsigned values at tag 4. It is the element type of
 * CoatingInfoRsp.list and the payload of CoatingBuyRsp.info.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CoatingData")]
  public partial class CoatingData : global::ProtoBuf.IExtensible
  {
    public CoatingData() {}
    
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _day;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint day
    {
      get { return _day; }
      set { _day = value; }
    }
    private uint _time;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Created once and exposed without a setter, so protobuf-net appends decoded tag 4 entries to
    /// this same list. Each value is written as its own unpacked field, and an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _equiptankList = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"equiptankList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> equiptankList
    {
      get { return _equiptankList; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
