using System;
using System.Collections.Generic;
using ProtoBuf;
using NetCtrlType = System.Byte;
namespace TankProtocol 
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattleResultInfo")]
    public partial class BattleResultInfo : global::ProtoBuf.IExtensible
	{

		private bool _win;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"win", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool win
		{
			get { return _win; }
			set { _win = value; }
		}
		private uint _userid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"userid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint userid
		{
			get { return _userid; }
			set { _userid = value; }
		}
		private string _name;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private uint _tankid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"tankid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint tankid
		{
			get { return _tankid; }
			set { _tankid = value; }
		}
		private uint _tanklv;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"tanklv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint tanklv
		{
			get { return _tanklv; }
			set { _tanklv = value; }
		}
		private uint _atkFire;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"atkFire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint atkFire
		{
			get { return _atkFire; }
			set { _atkFire = value; }
		}
		private uint _atkHitTarget;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"atkHitTarget", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint atkHitTarget
		{
			get { return _atkHitTarget; }
			set { _atkHitTarget = value; }
		}
		private uint _atkPenetrate;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"atkPenetrate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint atkPenetrate
		{
			get { return _atkPenetrate; }
			set { _atkPenetrate = value; }
		}
		private uint _destroyEnemyCount;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"destroyEnemyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint destroyEnemyCount
		{
			get { return _destroyEnemyCount; }
			set { _destroyEnemyCount = value; }
		}
		private uint _brokenEnemyCount;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"brokenEnemyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint brokenEnemyCount
		{
			get { return _brokenEnemyCount; }
			set { _brokenEnemyCount = value; }
		}
		private uint _found;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"found", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint found
		{
			get { return _found; }
			set { _found = value; }
		}
		private uint _hurt;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"hurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hurt
		{
			get { return _hurt; }
			set { _hurt = value; }
		}
		private uint _helpHurt;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"helpHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint helpHurt
		{
			get { return _helpHurt; }
			set { _helpHurt = value; }
		}
		private uint _defHitSelf;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"defHitSelf", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defHitSelf
		{
			get { return _defHitSelf; }
			set { _defHitSelf = value; }
		}
		private uint _defPenetrate;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"defPenetrate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defPenetrate
		{
			get { return _defPenetrate; }
			set { _defPenetrate = value; }
		}
		private uint _defUnHurt;
		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"defUnHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defUnHurt
		{
			get { return _defUnHurt; }
			set { _defUnHurt = value; }
		}
		private uint _atkBasePoint;
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"atkBasePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint atkBasePoint
		{
			get { return _atkBasePoint; }
			set { _atkBasePoint = value; }
		}
		private uint _defBasePoint;
		[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"defBasePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defBasePoint
		{
			get { return _defBasePoint; }
			set { _defBasePoint = value; }
		}
		private uint _walkDistance;
		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"walkDistance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint walkDistance
		{
			get { return _walkDistance; }
			set { _walkDistance = value; }
		}
		private uint _destroyerUID;
		[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"destroyerUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint destroyerUID
		{
			get { return _destroyerUID; }
			set { _destroyerUID = value; }
		}
		private uint _time;
		[global::ProtoBuf.ProtoMember(21, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint time
		{
			get { return _time; }
			set { _time = value; }
		}
		private uint _assistsCount;
		[global::ProtoBuf.ProtoMember(22, IsRequired = true, Name = @"assistsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint assistsCount
		{
			get { return _assistsCount; }
			set { _assistsCount = value; }
		}
		private uint _winRate;
		[global::ProtoBuf.ProtoMember(23, IsRequired = true, Name = @"winRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint winRate
		{
			get { return _winRate; }
			set { _winRate = value; }
		}
		private uint _exp;
		[global::ProtoBuf.ProtoMember(24, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private uint _globalExp;
		[global::ProtoBuf.ProtoMember(25, IsRequired = true, Name = @"globalExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint globalExp
		{
			get { return _globalExp; }
			set { _globalExp = value; }
		}
		private uint _coin;
		[global::ProtoBuf.ProtoMember(26, IsRequired = true, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint coin
		{
			get { return _coin; }
			set { _coin = value; }
		}
		private uint _exp_vip;
		[global::ProtoBuf.ProtoMember(27, IsRequired = true, Name = @"exp_vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint exp_vip
		{
			get { return _exp_vip; }
			set { _exp_vip = value; }
		}
		private uint _globalExp_vip;
		[global::ProtoBuf.ProtoMember(28, IsRequired = true, Name = @"globalExp_vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint globalExp_vip
		{
			get { return _globalExp_vip; }
			set { _globalExp_vip = value; }
		}
		private uint _coin_vip;
		[global::ProtoBuf.ProtoMember(29, IsRequired = true, Name = @"coin_vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint coin_vip
		{
			get { return _coin_vip; }
			set { _coin_vip = value; }
		}
		private readonly global::System.Collections.Generic.List<TankProtocol.BattleHurtInfo> _hurtinfo = new global::System.Collections.Generic.List<TankProtocol.BattleHurtInfo>();
		[global::ProtoBuf.ProtoMember(30, Name = @"hurtinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TankProtocol.BattleHurtInfo> hurtinfo
		{
			get { return _hurtinfo; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
