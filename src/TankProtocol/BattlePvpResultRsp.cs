/*
 * Defines the protobuf-net message for the result of a PVP battle. It has thirty-one required
 * scalars on tags 1 to 31, then two repeated lists: items of Pair on tag 32 and scoreinfos of
 * BattlePVPScoreInfo on tag 33. The scalars are unsigned except for result, a bool on tag 3, and
 * roomType, rankScore and addRankScore, which are signed ints on tags 28 to 30. The message owns
 * both lists and fills them in place when it is read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TankProtocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattlePvpResultRsp")]
	public class BattlePvpResultRsp : global::ProtoBuf.IExtensible
	{
		public BattlePvpResultRsp() {}
		
		/// <summary>
		/// Because every scalar is required, a message with all scalars at zero and both lists
		/// empty still takes 78 bytes. Tags 1 to 15 cost 2 bytes each (one key byte and one value
		/// byte), and tags 16 to 31 cost 3 bytes each.
		/// </summary>
		private uint _battleID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint battleID
		{
			get { return _battleID; }
			set { _battleID = value; }
		}
		private uint _times;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint times
		{
			get { return _times; }
			set { _times = value; }
		}
		/// <summary>
		/// With the default format, a bool is written as a varint 0 or 1. Since the field is
		/// required, a false result is still sent as tag 3 with value 0.
		/// </summary>
		private bool _result;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private uint _coin;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint coin
		{
			get { return _coin; }
			set { _coin = value; }
		}
		private uint _exp;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private uint _memberExp;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"memberExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint memberExp
		{
			get { return _memberExp; }
			set { _memberExp = value; }
		}
		private uint _dropItem;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"dropItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dropItem
		{
			get { return _dropItem; }
			set { _dropItem = value; }
		}
		private uint _vitality;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"vitality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint vitality
		{
			get { return _vitality; }
			set { _vitality = value; }
		}
		private uint _honor;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint honor
		{
			get { return _honor; }
			set { _honor = value; }
		}
		private uint _coinVip;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"coinVip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint coinVip
		{
			get { return _coinVip; }
			set { _coinVip = value; }
		}
		private uint _expVip;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"expVip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint expVip
		{
			get { return _expVip; }
			set { _expVip = value; }
		}
		private uint _honorVip;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"honorVip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint honorVip
		{
			get { return _honorVip; }
			set { _honorVip = value; }
		}
		private uint _expoverflow;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"expoverflow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint expoverflow
		{
			get { return _expoverflow; }
			set { _expoverflow = value; }
		}
		private uint _expRate;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"expRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint expRate
		{
			get { return _expRate; }
			set { _expRate = value; }
		}
		private uint _rewardExpRate;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"rewardExpRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rewardExpRate
		{
			get { return _rewardExpRate; }
			set { _rewardExpRate = value; }
		}
		private uint _rewardGoldRate;
		/// <summary>
		/// From this tag onward each key needs two bytes, because 16 shifted left by three bits is
		/// 128, which is more than one varint byte holds. So tags 16 to 33 each cost one byte more
		/// than the tags before them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"rewardGoldRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rewardGoldRate
		{
			get { return _rewardGoldRate; }
			set { _rewardGoldRate = value; }
		}
		private uint _rewardHonorRate;
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"rewardHonorRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rewardHonorRate
		{
			get { return _rewardHonorRate; }
			set { _rewardHonorRate = value; }
		}
		private uint _rewardItemRate;
		[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"rewardItemRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rewardItemRate
		{
			get { return _rewardItemRate; }
			set { _rewardItemRate = value; }
		}
		private uint _successExp;
		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"successExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint successExp
		{
			get { return _successExp; }
			set { _successExp = value; }
		}
		private uint _honorExp;
		[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"honorExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint honorExp
		{
			get { return _honorExp; }
			set { _honorExp = value; }
		}
		private uint _hurtExp;
		[global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"hurtExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hurtExp
		{
			get { return _hurtExp; }
			set { _hurtExp = value; }
		}
		private uint _fightCountExp;
		[global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"fightCountExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fightCountExp
		{
			get { return _fightCountExp; }
			set { _fightCountExp = value; }
		}
		private uint _activeExp;
		[global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"activeExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint activeExp
		{
			get { return _activeExp; }
			set { _activeExp = value; }
		}
		private uint _specialTankExp;
		[global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"specialTankExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint specialTankExp
		{
			get { return _specialTankExp; }
			set { _specialTankExp = value; }
		}
		private uint _corpsExp;
		[global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"corpsExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint corpsExp
		{
			get { return _corpsExp; }
			set { _corpsExp = value; }
		}
		private uint _vipExp;
		[global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"vipExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint vipExp
		{
			get { return _vipExp; }
			set { _vipExp = value; }
		}
		private uint _winResult;
		[global::ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"winResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint winResult
		{
			get { return _winResult; }
			set { _winResult = value; }
		}
		/// <summary>
		/// Signed fields in TwosComplement format are plain varints. A negative value such as -1 is
		/// sign-extended to 64 bits and takes ten bytes, while ZigZag encoding would need only one.
		/// </summary>
		private int _roomType;
		[global::ProtoBuf.ProtoMember(28, IsRequired = true, Name=@"roomType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roomType
		{
			get { return _roomType; }
			set { _roomType = value; }
		}
		private int _rankScore;
		[global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"rankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rankScore
		{
			get { return _rankScore; }
			set { _rankScore = value; }
		}
		/// <summary>
		/// Signed, so a negative amount fits. In this format -20 costs ten bytes on the wire, while
		/// +20 costs one.
		/// </summary>
		private int _addRankScore;
		[global::ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"addRankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int addRankScore
		{
			get { return _addRankScore; }
			set { _addRankScore = value; }
		}
		private uint _corpsDoubleAddExp;
		[global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"corpsDoubleAddExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint corpsDoubleAddExp
		{
			get { return _corpsDoubleAddExp; }
			set { _corpsDoubleAddExp = value; }
		}
		/// <summary>
		/// The list is readonly and built here, so items is never null. Decoding adds entries to
		/// this list, and an empty list puts no tag 32 on the wire.
		/// </summary>
		private readonly List<Pair> _items = new List<Pair>();
		[global::ProtoBuf.ProtoMember(32, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Pair> items
		{
			get { return _items; }
		}
		
		/// <summary>
		/// Each entry is a length-delimited tag-33 record: a two-byte key, a one-byte length and a
		/// body of at least 30 bytes. So ten entries add at least 330 bytes.
		/// </summary>
		private readonly List<BattlePVPScoreInfo> _scoreinfos = new List<BattlePVPScoreInfo>();
		[global::ProtoBuf.ProtoMember(33, Name=@"scoreinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<BattlePVPScoreInfo> scoreinfos
		{
			get { return _scoreinfos; }
		}
		/// <summary>
		/// Created only when protobuf-net meets a tag outside 1 to 33, and used to write that tag
		/// back out.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
