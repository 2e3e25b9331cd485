using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
namespace Table
{
	/// <summary>
	/// One row of the battle item table, with the ID as the key. Rows live in the static _datas
	/// map, which is loaded lazily on first use of datas.
	/// </summary>
	public class BattleItem
	{
		#region struct define

		/// <summary>
		/// ID
		/// </summary>
		public uint ID;
		/// <summary>
		/// 名称
		/// </summary>
		public string Name;
		/// <summary>
		/// 类型
		/// </summary>
		public byte Type;
		/// <summary>
		/// 购买价格
		/// </summary>
		public uint Price;
		/// <summary>
		/// 升级价
		/// </summary>
		public uint LevelPrice;
		/// <summary>
		/// CD
		/// </summary>
		public uint CD;
		/// <summary>
		/// 持续时间
		/// </summary>
		public uint LastTime;
		/// <summary>
		/// 可连续使用
		/// </summary>
		public byte MultiUsed;
		/// <summary>
		/// 适用阵营
		/// </summary>
		public byte ApplyCountry;
		/// <summary>
		/// 图标路径
		/// </summary>
		public string Icon;
		/// <summary>
		/// 增益系数
		/// </summary>
		public string EffectValue;
		/// <summary>
		/// 描述
		/// </summary>
		public string Des;
		/// <summary>
		/// 使用说明
		/// </summary>
		public string UseDes;


		public BattleItem()
		{
		}

		public BattleItem(uint ID, string Name, byte Type, uint Price, uint LevelPrice, uint CD, uint LastTime, byte MultiUsed, byte ApplyCountry, string Icon, string EffectValue, string Des, string UseDes)
		{
			this.ID = ID;
			this.Name = Name;
			this.Type = Type;
			this.Price = Price;
			this.LevelPrice = LevelPrice;
			this.CD = CD;
			this.LastTime = LastTime;
			this.MultiUsed = MultiUsed;
			this.ApplyCountry = ApplyCountry;
			this.Icon = Icon;
			this.EffectValue = EffectValue;
			this.Des = Des;
			this.UseDes = UseDes;
		}
		#endregion
		#region static define

		/// <summary>
		/// 数值长度
		/// </summary>
		private static int memberCount = 13;

		/// <summary>
		/// Shared by every loader. Each loader calls Clear first, but LoadFromString and
		/// LoadFromBinanry called directly only add rows, so reloading without Clear throws on the
		/// first duplicate ID.
		/// </summary>
		public static Dictionary<uint, global::Table.BattleItem> _datas = new Dictionary<uint, global::Table.BattleItem>();

		public static bool loaded = false;

		/// <summary>
		/// The first read triggers LoadBinFromResources, so the binary asset is the default source.
		/// After that, loaded stays true until UnLoad. A text load done earlier also sets loaded,
		/// so its rows are kept rather than replaced by the binary load.
		/// </summary>
		public static Dictionary<uint, global::Table.BattleItem> datas
		{
			get{
				if(! loaded)
				{
					LoadBinFromResources();
				}
				return _datas;
			}
			// The setter does not touch loaded, so assigning a map before the first read will
			// still be wiped by the lazy binary load.
			set{
				_datas = value;
			}
		}

		#endregion
		#region interface
		/// <summary>
		/// 从二进制流里边读出数据
		/// </summary>
		/// <param name="bytes"></param>
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream ms = new MemoryStream(bytes);
			BinaryReader sr = new BinaryReader(ms);
			// The file starts with a length-prefixed block of n bytes that is skipped. The row
			// count follows it.
			int n = sr.ReadInt32();
			for(int i = 0; i < n; ++i)
			{
				byte s =  sr.ReadByte();//ignore
			}
			int count = sr.ReadInt32();
			// Fields must be read in exactly the writer's order and widths. Reordering or resizing
			// any field shifts every later read and corrupts every following row.
			for(int i = 0; i < count; ++i)
			{
				Table.BattleItem item = new global::Table.BattleItem();
				item.ID = sr.ReadUInt32();
				item.Name = sr.ReadString();
				item.Type = sr.ReadByte();
				item.Price = sr.ReadUInt32();
				item.LevelPrice = sr.ReadUInt32();
				item.CD = sr.ReadUInt32();
				item.LastTime = sr.ReadUInt32();
				item.MultiUsed = sr.ReadByte();
				item.ApplyCountry = sr.ReadByte();
				item.Icon = sr.ReadString();
				item.EffectValue = sr.ReadString();
				item.Des = sr.ReadString();
				item.UseDes = sr.ReadString();
					
				// An ID repeated in the data is treated as a hard error. Rows read before it stay
				// in _datas.
				if (_datas.ContainsKey(item.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + item.ID);
				}

				_datas.Add(item.ID, item);
			}
			sr.Close();
			ms.Close();
		}


		/// <summary>
		/// 从Excel中拷贝出来的数据初始化BattleItem
		/// </summary>
		/// <param name="data"></param>
		public static void LoadFromString(string data)
		{
			loaded = true;
			string content = data;
 			string[] lines = content.Split(new char[] { '\n' });
 			// The first two lines are header rows and are skipped, so the data has to start on the
 			// third line.
 			for(int i = 2; i < lines.Length; ++i)
			{
				string line = lines[i];

				// Stripping '\r' lets CRLF files split the same way as LF files. Blank lines,
				// including the trailing one after the final newline, are then skipped.
				line = line.Replace("\r", string.Empty);  // remove Enter
				if (string.IsNullOrEmpty(line))
				{
					continue;
				}
				
				string[] words = line.Split(new[] { '\t' });
				// A row must have exactly 13 tab-separated cells. An empty trailing cell still
				// counts, so "a\tb\t" has 3 cells.
				if (words.Length != memberCount)
				{
					Debug.LogError("BattleItem严重错误，表头和表数据长度不一样");
					throw new ArgumentException("BattleItem严重错误，表头和表数据长度不一样");
				}

				Table.BattleItem item = new global::Table.BattleItem();
				// A parse failure reports i as the line index, counting the header lines from 0.
				if(!uint.TryParse(words[0], out item.ID))
				{
					throw new  ArgumentException("数据有误:" + words[0] +" to uint " + "第" + i + "行,第" + 0 + "列");
				}
				item.Name = words[1];
				if(!byte.TryParse(words[2], out item.Type))
				{
					throw new  ArgumentException("数据有误:" + words[2] +" to byte " + "第" + i + "行,第" + 2 + "列");
				}
				if(!uint.TryParse(words[3], out item.Price))
				{
					throw new  ArgumentException("数据有误:" + words[3] +" to uint " + "第" + i + "行,第" + 3 + "列");
				}
				if(!uint.TryParse(words[4], out item.LevelPrice))
				{
					throw new  ArgumentException("数据有误:" + words[4] +" to uint " + "第" + i + "行,第" + 4 + "列");
				}
				if(!uint.TryParse(words[5], out item.CD))
				{
					throw new  ArgumentException("数据有误:" + words[5] +" to uint " + "第" + i + "行,第" + 5 + "列");
				}
				if(!uint.TryParse(words[6], out item.LastTime))
				{
					throw new  ArgumentException("数据有误:" + words[6] +" to uint " + "第" + i + "行,第" + 6 + "列");
				}
				if(!byte.TryParse(words[7], out item.MultiUsed))
				{
					throw new  ArgumentException("数据有误:" + words[7] +" to byte " + "第" + i + "行,第" + 7 + "列");
				}
				if(!byte.TryParse(words[8], out item.ApplyCountry))
				{
					throw new  ArgumentException("数据有误:" + words[8] +" to byte " + "第" + i + "行,第" + 8 + "列");
				}
				item.Icon = words[9];
				item.EffectValue = words[10];
				item.Des = words[11];
				item.UseDes = words[12];

				if (_datas.ContainsKey(item.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + item.ID);
				}

				_datas.Add(item.ID, item);			
			}
			
		}

		/// <summary>
		/// 从Resources中初始化BattleItem对象集合
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string path = string.Empty;
			TextAsset binFile = null;
			// Region 6 reads from the unlocalized Table folder. Every other region reads from
			// Localization/Table_<region>.
			if(SysEnv.region == 6)
			{
				path = "Table/BattleItem.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/BattleItem.csv";
			}
			binFile = ResManager.Load2(path) as TextAsset;
			// A missing or empty asset only logs an error, leaving the table empty after Clear.
			if (binFile == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			
			string content = binFile.text;
			
			
			if (string.IsNullOrEmpty(content))
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			
			LoadFromString(content);
		}

		/// <summary>
		/// 从Resources中初始化BattleItem对象集合
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			// loaded is set before the asset is checked, so a missing file is not retried on later
			// reads. The table simply stays empty.
			loaded = true;
			string path = string.Empty;
			TextAsset binFile = null;
			if(SysEnv.region == 6)
			{
				path = "TableBin/BattleItem.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/BattleItem.bytes";
			}
			binFile = ResManager.Load2(path) as TextAsset;
			if (binFile == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			byte[] bytes = binFile.bytes;
			
			if (bytes == null || bytes.Length == 0)
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			
			LoadFromBinanry(bytes);
		}
		
		/// <summary>
        /// 从Streaming中初始化BattleItem对象集合
		/// </summary>
		public static void LoadFromStreaming()
		{
			// Any parse error is logged and swallowed, so rows already added before the failing
			// line stay loaded.
			try
			{
				string path = "Table/BattleItem.csv";
				string content = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(content);
			}
			catch (Exception exp)
			{
				Debug.LogError(string.Format("表BattleItem数据有误! ({0})", exp.Message));
			}
		}
        /// <summary>
        /// 卸载_datas
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }
		/// <summary>
		/// 清空_datas
		/// </summary>
		public static void Clear()
		{
			if (null != _datas && _datas.Count > 0)
			{
				_datas.Clear();
			}
		}

		#endregion

		#region defines

		/// <summary>
		/// 存在性判断
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);		
		}
		
		/// <summary>
		/// 获取数据
		/// </summary>
		/// <param name="ID"></param>
		/// <returns>BattleItem</returns>
		public static BattleItem Get(uint ID)
		{
			// Throws KeyNotFoundException for an unknown ID. Call Contains first when the ID may
			// be absent.
			return datas[ID];
		}

/// <summary>
/// 获取 名称
/// </summary>
/// <param name="ID"></param>
/// <returns>string</returns>
public static string GetName(uint ID)
{
	return Get(ID).Name;
}

/// <summary>
/// 获取 类型
/// </summary>
/// <param name="ID"></param>
/// <returns>byte</returns>
public static byte GetType(uint ID)
{
	return Get(ID).Type;
}

/// <summary>
/// 获取 购买价格
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetPrice(uint ID)
{
	return Get(ID).Price;
}

/// <summary>
/// 获取 升级价
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetLevelPrice(uint ID)
{
	return Get(ID).LevelPrice;
}

/// <summary>
/// 获取 CD
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetCD(uint ID)
{
	return Get(ID).CD;
}

/// <summary>
/// 获取 持续时间
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetLastTime(uint ID)
{
	return Get(ID).LastTime;
}

/// <summary>
/// 获取 可连续使用
/// </summary>
/// <param name="ID"></param>
/// <returns>byte</returns>
public static byte GetMultiUsed(uint ID)
{
	return Get(ID).MultiUsed;
}

/// <summary>
/// 获取 适用阵营
/// </summary>
/// <param name="ID"></param>
/// <returns>byte</returns>
public static byte GetApplyCountry(uint ID)
{
	return Get(ID).ApplyCountry;
}

/// <summary>
/// 获取 图标路径
/// </summary>
/// <param name="ID"></param>
/// <returns>string</returns>
public static string GetIcon(uint ID)
{
	return Get(ID).Icon;
}

/// <summary>
/// 获取 增益系数
/// </summary>
/// <param name="ID"></param>
/// <returns>string</returns>
public static string GetEffectValue(uint ID)
{
	return Get(ID).EffectValue;
}

/// <summary>
/// 获取 描述
/// </summary>
/// <param name="ID"></param>
/// <returns>string</returns>
public static string GetDes(uint ID)
{
	return Get(ID).Des;
}

/// <summary>
/// 获取 使用说明
/// </summary>
/// <param name="ID"></param>
/// <returns>string</returns>
public static string GetUseDes(uint ID)
{
	return Get(ID).UseDes;
}
		#endregion
		#region const

		#endregion
		/// <summary>
        /// 返回购买此道具所需的价格
        /// </summary>
        /// <returns></returns>
        public uint GetBuyPrice(uint level)
        {
            // Price grows linearly with level. For example, Price 100, LevelPrice 20 and level 3
            // give 160. The uint product wraps silently on overflow.
            return this.Price + this.LevelPrice * level;
        }
	}
}
