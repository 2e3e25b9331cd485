/*
 * Protobuf messages for a corps. CorpsInfo is the largest, nesting repeated CorpsLvNameInfo,
 * CorpsMemberInfo and ApplyMemberInfo entries alongside its own fields, while GetCorpsInfo carries
 * only a corps id. Every single-valued uint is a required varint, and every single-valued string
 * is a required length-prefixed UTF-8 field. Lists are allocated at construction and have no
 * setters. They are written unpacked, one wire entry per element, so an empty list adds no bytes.
 * Each class keeps unknown incoming fields in its own extension object, and these are written back
 * out on serialization.
 */
namespace TankProtocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CorpsLvNameInfo")]
  public partial class CorpsLvNameInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Pairs one level number with a name; CorpsInfo.corpslvname holds a list of these, and nothing
    /// here stops two entries from sharing the same lv.
    /// </summary>
    public CorpsLvNameInfo() {}
    
    private uint _lv;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ApplyMemberInfo")]
  public partial class ApplyMemberInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Four required fields per applicant: playerid, playername and playerlevel at tags 1 to 3,
    /// matching CorpsMemberInfo, and head at tag 4.
    /// </summary>
    public ApplyMemberInfo() {}
    
    private uint _playerid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    private string _playername;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playername", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playername
    {
      get { return _playername; }
      set { _playername = value; }
    }
    private uint _playerlevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"playerlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerlevel
    {
      get { return _playerlevel; }
      set { _playerlevel = value; }
    }
    /// <summary>
    /// CorpsMemberInfo puts head at tag 6 and memberlevel at tag 4, so ApplyMemberInfo bytes read
    /// as CorpsMemberInfo would put head into memberlevel.
    /// </summary>
    private uint _head;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"head", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint head
    {
      get { return _head; }
      set { _head = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CorpsMemberInfo")]
  public partial class CorpsMemberInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Describes one member with ten required single-valued fields at tags 1 to 10, plus two
    /// repeated lists: ownskilllist of strings at tag 11 and gifted of unsigned values at tag 12.
    /// </summary>
    public CorpsMemberInfo() {}
    
    private uint _playerid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    private string _playername;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playername", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playername
    {
      get { return _playername; }
      set { _playername = value; }
    }
    private uint _playerlevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"playerlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerlevel
    {
      get { return _playerlevel; }
      set { _playerlevel = value; }
    }
    private uint _memberlevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"memberlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint memberlevel
    {
      get { return _memberlevel; }
      set { _memberlevel = value; }
    }
    private uint _vip;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vip
    {
      get { return _vip; }
      set { _vip = value; }
    }
    private uint _head;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"head", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint head
    {
      get { return _head; }
      set { _head = value; }
    }
    private uint _active;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint active
    {
      get { return _active; }
      set { _active = value; }
    }
    /// <summary>
    /// Written as a varint like the other uints; a value up to 4294967295 needs at most five bytes.
    /// </summary>
    private uint _offlinetime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"offlinetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint offlinetime
    {
      get { return _offlinetime; }
      set { _offlinetime = value; }
    }
    private uint _contribution;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"contribution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint contribution
    {
      get { return _contribution; }
      set { _contribution = value; }
    }
    /// <summary>
    /// Tag 10 here, while CorpsInfo carries its own todaymoney at tag 16; the two are separate
    /// fields on separate messages.
    /// </summary>
    private uint _todaymoney;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"todaymoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint todaymoney
    {
      get { return _todaymoney; }
      set { _todaymoney = value; }
    }
    /// <summary>
    /// Each string in the list is written as its own tag 11 entry in list order, and decoding
    /// appends them in the order they arrive.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ownskilllist = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(11, Name=@"ownskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ownskilllist
    {
      get { return _ownskilllist; }
    }
  
    /// <summary>
    /// Unpacked, so each uint is written with its own tag 12 key rather than as one length-prefixed
    /// block. Values are appended on read, so duplicates are kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _gifted = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(12, Name=@"gifted", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> gifted
    {
      get { return _gifted; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CorpsInfo")]
  public partial class CorpsInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Full state of one corps in sixteen tags: twelve required single values and four repeated
    /// lists at tags 6, 8, 9 and 11. The lists are interleaved with the single values, and
    /// protobuf-net writes all of them in tag order.
    /// </summary>
    public CorpsInfo() {}
    
    private uint _corpsid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"corpsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint corpsid
    {
      get { return _corpsid; }
      set { _corpsid = value; }
    }
    private uint _corpslevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"corpslevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint corpslevel
    {
      get { return _corpslevel; }
      set { _corpslevel = value; }
    }
    private uint _corpsiconid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"corpsiconid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint corpsiconid
    {
      get { return _corpsiconid; }
      set { _corpsiconid = value; }
    }
    /// <summary>
    /// An unsigned varint like the rest; nothing in this type gives particular values a meaning, so
    /// any uint passes through unchanged.
    /// </summary>
    private uint _autoagree;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"autoagree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint autoagree
    {
      get { return _autoagree; }
      set { _autoagree = value; }
    }
    private string _corpsname;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"corpsname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string corpsname
    {
      get { return _corpsname; }
      set { _corpsname = value; }
    }
    /// <summary>
    /// Level names are kept as a list of CorpsLvNameInfo rather than keyed by level, so finding the
    /// name for a given level means scanning the list; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TankProtocol.CorpsLvNameInfo> _corpslvname = new global::System.Collections.Generic.List<TankProtocol.CorpsLvNameInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"corpslvname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TankProtocol.CorpsLvNameInfo> corpslvname
    {
      get { return _corpslvname; }
    }
  
    /// <summary>
    /// Tag 7 sits between two lists; it is a single required string and, like corpsname, stays null
    /// until assigned or read.
    /// </summary>
    private string _corpsintroduce;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"corpsintroduce", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string corpsintroduce
    {
      get { return _corpsintroduce; }
      set { _corpsintroduce = value; }
    }
    /// <summary>
    /// Each CorpsMemberInfo is written as a length-prefixed embedded message under tag 8, and the
    /// lists inside each member are written within that embedded message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TankProtocol.CorpsMemberInfo> _members = new global::System.Collections.Generic.List<TankProtocol.CorpsMemberInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TankProtocol.CorpsMemberInfo> members
    {
      get { return _members; }
    }
  
    /// <summary>
    /// Pending applicants as ApplyMemberInfo entries at tag 9. They are kept separate from members,
    /// so one player id could appear in both lists without anything here rejecting it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TankProtocol.ApplyMemberInfo> _applylist = new global::System.Collections.Generic.List<TankProtocol.ApplyMemberInfo>();
    [global::ProtoBuf.ProtoMember(9, Name=@"applylist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TankProtocol.ApplyMemberInfo> applylist
    {
      get { return _applylist; }
    }
  
    private uint _remaindoublecount;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"remaindoublecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remaindoublecount
    {
      get { return _remaindoublecount; }
      set { _remaindoublecount = value; }
    }
    /// <summary>
    /// Same shape as CorpsMemberInfo.ownskilllist: a repeated string field, one entry per element,
    /// appended on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _openskilllist = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(11, Name=@"openskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> openskilllist
    {
      get { return _openskilllist; }
    }
  
    private uint _exp;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private uint _money;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint money
    {
      get { return _money; }
      set { _money = value; }
    }
    /// <summary>
    /// Stored as an unsigned varint at tag 14 like the other counters; this type does not fix its
    /// unit.
    /// </summary>
    private uint _timecd;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"timecd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint timecd
    {
      get { return _timecd; }
      set { _timecd = value; }
    }
    private uint _active;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint active
    {
      get { return _active; }
      set { _active = value; }
    }
    private uint _todaymoney;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"todaymoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint todaymoney
    {
      get { return _todaymoney; }
      set { _todaymoney = value; }
    }
    /// <summary>
    /// Null until protobuf-net meets a tag this class does not declare. GetExtensionObject creates
    /// the object on demand when createIfMissing is true; otherwise it returns the current one,
    /// which may be null.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCorpsInfo")]
  public partial class GetCorpsInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries only corpsid at tag 1, the same tag CorpsInfo uses for corpsid. CorpsInfo bytes
    /// decoded as GetCorpsInfo therefore yield that id and leave the other tags in the extension
    /// object.
    /// </summary>
    public GetCorpsInfo() {}
    
    private uint _corpsid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"corpsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint corpsid
    {
      get { return _corpsid; }
      set { _corpsid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
