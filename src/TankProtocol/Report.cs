/*
 * Protobuf message with seven required fields. Five are unsigned varints: bereported, type,
 * reporttype, reporterres and bereportedres at tags 1, 2, 3, 6 and 7. Two are strings, msg and
 * talk, at tags 4 and 5. Every member has a setter and none is a list, so one instance holds
 * exactly one value per tag.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Report")]
  public partial class Report : global::ProtoBuf.IExtensible
  {
    public Report() {}
    
    private uint _bereported;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bereported", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint bereported
    {
      get { return _bereported; }
      set { _bereported = value; }
    }
    private uint _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    private uint _reporttype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reporttype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reporttype
    {
      get { return _reporttype; }
      set { _reporttype = value; }
    }
    /// <summary>
    /// Strings are written as UTF-8 with a length prefix; the field starts null and stays null if
    /// tag 4 is absent when reading.
    /// </summary>
    private string _msg;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    /// <summary>
    /// Written in the same UTF-8 length-prefixed form as msg, under tag 5.
    /// </summary>
    private string _talk;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"talk", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string talk
    {
      get { return _talk; }
      set { _talk = value; }
    }
    /// <summary>
    /// Tags 6 and 7 come after the two strings, and protobuf-net writes fields in tag order, so
    /// wire order follows the numbers, not the field types.
    /// </summary>
    private uint _reporterres;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"reporterres", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reporterres
    {
      get { return _reporterres; }
      set { _reporterres = value; }
    }
    private uint _bereportedres;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"bereportedres", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint bereportedres
    {
      get { return _bereportedres; }
      set { _bereportedres = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
