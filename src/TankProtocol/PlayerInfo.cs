/*
 * protobuf-net contracts for player information messages: basic player stats, a queried player's
 * tank with its pilots, and each pilot with its skills. Every scalar is a required uint written as
 * a varint, and tanks and pilots hold repeated child messages in read-only lists. Each class keeps
 * an extension object so that fields it does not declare are kept when a message is read and
 * written again.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TankProtocol
{
		// 玩家基本信息
		/// <summary>玩家基本信息</summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerBasicInfo")]
		public class PlayerBasicInfo : global::ProtoBuf.IExtensible
		{
			private uint _gold;
			/// <summary>
			/// The ProtoMember number is the wire tag and must stay the same on both ends.
			/// IsRequired makes the field write even when its value is 0.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint gold
			{
				get { return _gold; }
				set { _gold = value; }
			}
			private uint _coin;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint coin
			{
				get { return _coin; }
				set { _coin = value; }
			}
			private uint _exp;
			/// <summary>
			/// TwosComplement writes the uint as a plain varint, so 100 takes one byte and 300
			/// takes two.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint exp
			{
				get { return _exp; }
				set { _exp = value; }
			}
			private uint _lv;
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint lv
			{
				get { return _lv; }
				set { _lv = value; }
			}
			private uint _rank;
			/// <summary>
			/// rank and type are tags 5 and 6. Like the other scalars, they read back as 0 only
			/// when 0 was sent.
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint rank
			{
				get { return _rank; }
				set { _rank = value; }
			}
			private uint _type;
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint type
			{
				get { return _type; }
				set { _type = value; }
			}
			private byte[] _name;
			/// <summary>
			/// The name travels as raw bytes rather than a string, so readers must decode the text
			/// themselves.
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public byte[] name
			{
				get { return _name; }
				set { _name = value; }
			}
			/// <summary>
			/// Storage for unknown fields. Extensible.GetExtensionObject creates it on demand when
			/// createIfMissing is true and otherwise may return null.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		// 被查询玩家坦克配置信息
		/// <summary>被查询玩家坦克配置信息</summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerTank")]
		public class PlayerTank : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Parameterless constructor that protobuf-net uses to create the message while
			/// reading.
			/// </summary>
			public PlayerTank() {}
			private uint _tankID;
			/// <summary>
			/// tankID, tankType and tankLv are tags 1 to 3, each a required varint.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tankID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint tankID
			{
				get { return _tankID; }
				set { _tankID = value; }
			}
			private uint _tankType;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint tankType
			{
				get { return _tankType; }
				set { _tankType = value; }
			}
			private uint _tankLv;
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tankLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint tankLv
			{
				get { return _tankLv; }
				set { _tankLv = value; }
			}
			/// <summary>
			/// Read-only and getter-only, so protobuf-net appends into this same list when reading.
			/// An empty list writes no pilot entries at all.
			/// </summary>
			private readonly System.Collections.Generic.List<PlayerPilot> _pilots = new System.Collections.Generic.List<PlayerPilot>();
			[global::ProtoBuf.ProtoMember(4, Name=@"pilots", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public System.Collections.Generic.List<PlayerPilot> pilots
			{
				get { return _pilots; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		
		// 玩家机长信息
		/// <summary>玩家机长信息</summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerPilot")]
		public class PlayerPilot : global::ProtoBuf.IExtensible
		{
			public PlayerPilot() {}
			private uint _level;
			/// <summary>
			/// Pilot level, id and subid are tags 1 to 3. Pilots are nested inside PlayerTank under
			/// tag 4.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint level
			{
				get { return _level; }
				set { _level = value; }
			}
			private uint _id;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint id
			{
				get { return _id; }
				set { _id = value; }
			}
			private uint _subid;
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"subid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint subid
			{
				get { return _subid; }
				set { _subid = value; }
			}
			/// <summary>
			/// Repeated skills under tag 4, filled in place like the pilots list. A pilot with no
			/// skills writes nothing for this tag.
			/// </summary>
			private readonly System.Collections.Generic.List<PlayerPilotSkill> _skills = new System.Collections.Generic.List<PlayerPilotSkill>();
			[global::ProtoBuf.ProtoMember(4, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public System.Collections.Generic.List<PlayerPilotSkill> skills
			{
				get { return _skills; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		
		// 玩家机长技能ID
		/// <summary>玩家机长技能ID</summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerPilotSkill")]
		public class PlayerPilotSkill : global::ProtoBuf.IExtensible
		{
			private uint _skillID;
			/// <summary>
			/// Field numbers restart at 1 in each message, so skillID here and gold in
			/// PlayerBasicInfo share tag 1 without conflict.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillID
			{
				get { return _skillID; }
				set { _skillID = value; }
			}
			private uint _lv;
			/// <summary>
			/// Skill level, tag 2, written even when 0 because it is required.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint lv
			{
				get { return _lv; }
				set { _lv = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
}
