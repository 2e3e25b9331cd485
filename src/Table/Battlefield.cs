/*
 * Holds the battlefield table as a static dictionary keyed by ID, filled from one of three sources
 * and read through static lookups. Reading datas loads the region's binary asset on first use,
 * while LoadFromResources and LoadFromStreaming parse a tab-separated text table through
 * LoadFromString instead. The loaded flag and the _datas dictionary are shared by every loader and
 * by UnLoad, which empties the table so that the next read loads it again. Lookups by ID go
 * through Get, and GetByType filters all rows by their type byte.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
namespace Table
{
	public class Battlefield
	{
		#region struct define

		/// <summary>
		/// ID
		/// </summary>
		public uint ID;
		/// <summary>
		/// 战场名称
		/// </summary>
		public string Name;
		/// <summary>
		/// 战场种类
		/// </summary>
		public byte Type;
		/// <summary>
		/// 战场时间
		/// </summary>
		public ushort Time;
		/// <summary>
		/// 每次击杀获得的积分
		/// </summary>
		public uint AddScore;
		/// <summary>
		/// 战场总积分
		/// </summary>
		public uint TotalScore;
		/// <summary>
		/// 地图ID
		/// </summary>
		public uint MapID;
		/// <summary>
		/// 略缩图
		/// </summary>
		public uint SketchMap;


		public Battlefield()
		{
		}

		public Battlefield(uint ID, string Name, byte Type, ushort Time, uint AddScore, uint TotalScore, uint MapID, uint SketchMap)
		{
			this.ID = ID;
			this.Name = Name;
			this.Type = Type;
			this.Time = Time;
			this.AddScore = AddScore;
			this.TotalScore = TotalScore;
			this.MapID = MapID;
			this.SketchMap = SketchMap;
		}
		#endregion
		#region static define

		/// <summary>
		/// 数值长度
		/// </summary>
		private static int memberCount = 8;

		/// <summary>
		/// Shared by every loader. None of the parse methods clear it themselves, so callers clear
		/// it first; otherwise rows from an earlier load stay, and a repeated ID throws.
		/// </summary>
		public static Dictionary<uint, global::Table.Battlefield> _datas = new Dictionary<uint, global::Table.Battlefield>();

		/// <summary>
		/// Becomes true as soon as a loader starts, even when the asset is missing or parsing
		/// throws part way. Only UnLoad sets it back to false.
		/// </summary>
		public static bool loaded = false;

		public static Dictionary<uint, global::Table.Battlefield> datas
		{
			get{
				if(! loaded)
				{
					// The first access loads the binary asset and sets loaded, so later reads
					// do not reload it until UnLoad.
					LoadBinFromResources();
				}
				return _datas;
			}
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
			// The binary layout is an Int32 byte count, that many bytes skipped unread, an Int32
			// record count, and then the records field by field in the order read below.
			int n = sr.ReadInt32();
			for(int i = 0; i < n; ++i)
			{
				byte s =  sr.ReadByte();//ignore
			}
			int count = sr.ReadInt32();
			// Each record is the ID, a length-prefixed string from BinaryReader.ReadString, one
			// type byte, a two-byte Time and four UInt32 values. With a 5-byte ASCII name, a
			// record takes 4 + 6 + 1 + 2 + 16 = 29 bytes.
			for(int i = 0; i < count; ++i)
			{
				Table.Battlefield item = new global::Table.Battlefield();
				item.ID = sr.ReadUInt32();
				item.Name = sr.ReadString();
				item.Type = sr.ReadByte();
				item.Time = sr.ReadUInt16();
				item.AddScore = sr.ReadUInt32();
				item.TotalScore = sr.ReadUInt32();
				item.MapID = sr.ReadUInt32();
				item.SketchMap = sr.ReadUInt32();
					
				// A repeated ID throws, and the rows read before it stay in the table.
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
		/// 从Excel中拷贝出来的数据初始化Battlefield
		/// </summary>
		/// <param name="data"></param>
		public static void LoadFromString(string data)
		{
			// Marks the table loaded before parsing. An exception part way therefore keeps the
			// rows added so far, and the getter will not fall back to the binary asset.
			loaded = true;
			string content = data;
 			string[] lines = content.Split(new char[] { '\n' });
 			// Parsing starts at index 2, so the first two lines are skipped. The row number
 			// reported in the error messages is this zero-based index.
 			for(int i = 2; i < lines.Length; ++i)
			{
				string line = lines[i];

				line = line.Replace("\r", string.Empty);  // remove Enter
				// Blank lines, including the empty piece after a trailing newline, are skipped
				// rather than treated as short rows.
				if (string.IsNullOrEmpty(line))
				{
					continue;
				}
				
				string[] words = line.Split(new[] { '\t' });
				// Every non-blank row must split into exactly 8 tab-separated cells. An empty
				// trailing cell still counts, but an extra tab throws.
				if (words.Length != memberCount)
				{
					Debug.LogError("Battlefield严重错误，表头和表数据长度不一样");
					throw new ArgumentException("Battlefield严重错误，表头和表数据长度不一样");
				}

				Table.Battlefield item = new global::Table.Battlefield();
				if(!uint.TryParse(words[0], out item.ID))
				{
					throw new  ArgumentException("数据有误:" + words[0] +" to uint " + "第" + i + "行,第" + 0 + "列");
				}
				item.Name = words[1];
				if(!byte.TryParse(words[2], out item.Type))
				{
					throw new  ArgumentException("数据有误:" + words[2] +" to byte " + "第" + i + "行,第" + 2 + "列");
				}
				// Time is parsed as ushort, so negative values and values above 65535 fail here
				// and throw with their row and column.
				if(!ushort.TryParse(words[3], out item.Time))
				{
					throw new  ArgumentException("数据有误:" + words[3] +" to ushort " + "第" + i + "行,第" + 3 + "列");
				}
				if(!uint.TryParse(words[4], out item.AddScore))
				{
					throw new  ArgumentException("数据有误:" + words[4] +" to uint " + "第" + i + "行,第" + 4 + "列");
				}
				if(!uint.TryParse(words[5], out item.TotalScore))
				{
					throw new  ArgumentException("数据有误:" + words[5] +" to uint " + "第" + i + "行,第" + 5 + "列");
				}
				if(!uint.TryParse(words[6], out item.MapID))
				{
					throw new  ArgumentException("数据有误:" + words[6] +" to uint " + "第" + i + "行,第" + 6 + "列");
				}
				if(!uint.TryParse(words[7], out item.SketchMap))
				{
					throw new  ArgumentException("数据有误:" + words[7] +" to uint " + "第" + i + "行,第" + 7 + "列");
				}

				if (_datas.ContainsKey(item.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + item.ID);
				}

				_datas.Add(item.ID, item);			
			}
			
		}

		/// <summary>
		/// 从Resources中初始化Battlefield对象集合
		/// </summary>
		public static void LoadFromResources()
		{
			// Clears the table but does not set loaded itself; that happens only once
			// LoadFromString runs. A missing or empty asset therefore leaves loaded unchanged, and
			// a later datas read may still load the binary asset.
			Clear();
			string path = string.Empty;
			TextAsset binFile = null;
			// Region 6 reads from the base Table folder, and any other region reads its own copy;
			// for example, region 3 gives Localization/Table_3/Battlefield.csv.
			if(SysEnv.region == 6)
			{
				path = "Table/Battlefield.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/Battlefield.csv";
			}
			binFile = ResManager.Load2(path) as TextAsset;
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
		/// 从Resources中初始化Battlefield对象集合
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			// Set before the file check, so a missing asset leaves the table empty until UnLoad
			// instead of retrying.
			loaded = true;
			string path = string.Empty;
			TextAsset binFile = null;
			if(SysEnv.region == 6)
			{
				path = "TableBin/Battlefield.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/Battlefield.bytes";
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
        /// 从Streaming中初始化Battlefield对象集合
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/Battlefield.csv";
				// The file is read before Clear, so a read failure keeps the current rows. This
				// path ignores the region, and any exception from reading or parsing is only
				// logged.
				string content = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(content);
			}
			catch (Exception exp)
			{
				Debug.LogError(string.Format("表Battlefield数据有误! ({0})", exp.Message));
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
			// Skips the clear when _datas was set to null through the setter or is already empty.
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
		/// <returns>Battlefield</returns>
		public static Battlefield Get(uint ID)
		{
			// The dictionary indexer throws KeyNotFoundException for an unknown ID, and every Get*
			// accessor below goes through this. Contains checks for an ID without throwing.
			return datas[ID];
		}

/// <summary>
/// 获取 战场名称
/// </summary>
/// <param name="ID"></param>
/// <returns>string</returns>
public static string GetName(uint ID)
{
	return Get(ID).Name;
}

/// <summary>
/// 获取 战场种类
/// </summary>
/// <param name="ID"></param>
/// <returns>byte</returns>
public static byte GetType(uint ID)
{
	return Get(ID).Type;
}

/// <summary>
/// 获取 战场时间
/// </summary>
/// <param name="ID"></param>
/// <returns>ushort</returns>
public static ushort GetTime(uint ID)
{
	return Get(ID).Time;
}

/// <summary>
/// 获取 每次击杀获得的积分
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetAddScore(uint ID)
{
	return Get(ID).AddScore;
}

/// <summary>
/// 获取 战场总积分
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetTotalScore(uint ID)
{
	return Get(ID).TotalScore;
}

/// <summary>
/// 获取 地图ID
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetMapID(uint ID)
{
	return Get(ID).MapID;
}

/// <summary>
/// 获取 略缩图
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetSketchMap(uint ID)
{
	return Get(ID).SketchMap;
}

        // 根据类型获取战斗类型对应的战场信息
        public static List<Battlefield> GetByType(int type)
        {
            // Scans every row and compares the byte Type widened to int. A type with no rows gives
            // an empty list, and the row order follows the dictionary's enumeration.
            List<Battlefield> list = new List<Battlefield>();

            foreach (var item in datas.Values)
            {
                if (item.Type == type)
                    list.Add(item);
            }

            return list;
        }

        // 根据类型获取战斗类型的中文描述
        public static string GetBattleTypeName(int i)
        {
            string s = string.Empty;

            // Only types 1, 2 and 3 have names, each passed through Common.Localized. Any other
            // value returns an empty string.
            switch (i)
            { 
                case 1:
                    s = Common.Localized("标准战");
                    break;
                case 2:
                    s = Common.Localized("夺旗战");
                    break;
                case 3:
                    s = Common.Localized("攻防战");
                    break;
            }

            return s;
        }
		#endregion
		#region const

		#endregion
	}
}
