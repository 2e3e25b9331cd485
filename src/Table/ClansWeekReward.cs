/*
 * Holds the clan weekly reward table as a static dictionary keyed by ID, in which each row carries
 * a Score and four type/value pairs. The first read of datas loads the region's binary asset,
 * while the text loaders parse a tab-separated table instead. All loaders share _datas and the
 * loaded flag, and UnLoad resets both so that the next read loads again. GetRewards turns one row
 * into a list of TypeValue pairs, and GetMaxID scans every row for the highest ID.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
namespace Table
{
	public class ClansWeekReward
	{
		#region struct define

		/// <summary>
		/// ID
		/// </summary>
		public uint ID;
		/// <summary>
		/// 积分
		/// </summary>
		public uint Score;
		/// <summary>
		/// 种类1
		/// </summary>
		public uint Type1;
		/// <summary>
		/// 值1
		/// </summary>
		public uint Value1;
		/// <summary>
		/// 种类2
		/// </summary>
		public uint Type2;
		/// <summary>
		/// 值2
		/// </summary>
		public uint Value2;
		/// <summary>
		/// 种类3
		/// </summary>
		public uint Type3;
		/// <summary>
		/// 值3
		/// </summary>
		public uint Value3;
		/// <summary>
		/// 种类4
		/// </summary>
		public uint Type4;
		/// <summary>
		/// 值4
		/// </summary>
		public uint Value4;


		public ClansWeekReward()
		{
		}

		public ClansWeekReward(uint ID, uint Score, uint Type1, uint Value1, uint Type2, uint Value2, uint Type3, uint Value3, uint Type4, uint Value4)
		{
			this.ID = ID;
			this.Score = Score;
			this.Type1 = Type1;
			this.Value1 = Value1;
			this.Type2 = Type2;
			this.Value2 = Value2;
			this.Type3 = Type3;
			this.Value3 = Value3;
			this.Type4 = Type4;
			this.Value4 = Value4;
		}
		#endregion
		#region static define

		/// <summary>
		/// 数值长度
		/// </summary>
		private static int memberCount = 10;

		/// <summary>
		/// Loaders add to this without clearing it. A fresh load must follow Clear, or a repeated
		/// ID throws.
		/// </summary>
		public static Dictionary<uint, global::Table.ClansWeekReward> _datas = new Dictionary<uint, global::Table.ClansWeekReward>();

		/// <summary>
		/// Set by LoadFromString and LoadBinFromResources as they start, even when the asset is
		/// missing or parsing fails. Only UnLoad resets it.
		/// </summary>
		public static bool loaded = false;

		public static Dictionary<uint, global::Table.ClansWeekReward> datas
		{
			get{
				// Reading datas while loaded is false loads the binary asset once. A text load
				// done first sets loaded, so its rows are kept.
				if(! loaded)
				{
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
			// The header is an Int32 length followed by that many bytes, which are skipped unread.
			int n = sr.ReadInt32();
			for(int i = 0; i < n; ++i)
			{
				byte s =  sr.ReadByte();//ignore
			}
			int count = sr.ReadInt32();
			// Every field is a four-byte UInt32, so each record is a fixed 40 bytes. For example,
			// n = 0 and count = 2 make a stream of 4 + 4 + 80 = 88 bytes.
			for(int i = 0; i < count; ++i)
			{
				Table.ClansWeekReward item = new global::Table.ClansWeekReward();
				item.ID = sr.ReadUInt32();
				item.Score = sr.ReadUInt32();
				item.Type1 = sr.ReadUInt32();
				item.Value1 = sr.ReadUInt32();
				item.Type2 = sr.ReadUInt32();
				item.Value2 = sr.ReadUInt32();
				item.Type3 = sr.ReadUInt32();
				item.Value3 = sr.ReadUInt32();
				item.Type4 = sr.ReadUInt32();
				item.Value4 = sr.ReadUInt32();
					
				// A duplicate ID throws after the earlier rows were added, leaving a partial
				// table.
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
		/// 从Excel中拷贝出来的数据初始化ClansWeekReward
		/// </summary>
		/// <param name="data"></param>
		public static void LoadFromString(string data)
		{
			// Set before parsing, so a throw part way still counts as loaded and keeps the rows
			// read so far.
			loaded = true;
			string content = data;
 			string[] lines = content.Split(new char[] { '\n' });
 			// Parsing starts at index 2, skipping the first two lines. Error messages report i,
 			// the zero-based line index.
 			for(int i = 2; i < lines.Length; ++i)
			{
				string line = lines[i];

				line = line.Replace("\r", string.Empty);  // remove Enter
				if (string.IsNullOrEmpty(line))
				{
					continue;
				}
				
				string[] words = line.Split(new[] { '\t' });
				// Each non-blank row must have exactly 10 tab-separated cells. One cell more or
				// fewer logs an error and throws.
				if (words.Length != memberCount)
				{
					Debug.LogError("ClansWeekReward严重错误，表头和表数据长度不一样");
					throw new ArgumentException("ClansWeekReward严重错误，表头和表数据长度不一样");
				}

				Table.ClansWeekReward item = new global::Table.ClansWeekReward();
				// Every cell must parse as a non-negative integer that fits in uint. An empty cell
				// fails and throws with its row and column.
				if(!uint.TryParse(words[0], out item.ID))
				{
					throw new  ArgumentException("数据有误:" + words[0] +" to uint " + "第" + i + "行,第" + 0 + "列");
				}
				if(!uint.TryParse(words[1], out item.Score))
				{
					throw new  ArgumentException("数据有误:" + words[1] +" to uint " + "第" + i + "行,第" + 1 + "列");
				}
				if(!uint.TryParse(words[2], out item.Type1))
				{
					throw new  ArgumentException("数据有误:" + words[2] +" to uint " + "第" + i + "行,第" + 2 + "列");
				}
				if(!uint.TryParse(words[3], out item.Value1))
				{
					throw new  ArgumentException("数据有误:" + words[3] +" to uint " + "第" + i + "行,第" + 3 + "列");
				}
				if(!uint.TryParse(words[4], out item.Type2))
				{
					throw new  ArgumentException("数据有误:" + words[4] +" to uint " + "第" + i + "行,第" + 4 + "列");
				}
				if(!uint.TryParse(words[5], out item.Value2))
				{
					throw new  ArgumentException("数据有误:" + words[5] +" to uint " + "第" + i + "行,第" + 5 + "列");
				}
				if(!uint.TryParse(words[6], out item.Type3))
				{
					throw new  ArgumentException("数据有误:" + words[6] +" to uint " + "第" + i + "行,第" + 6 + "列");
				}
				if(!uint.TryParse(words[7], out item.Value3))
				{
					throw new  ArgumentException("数据有误:" + words[7] +" to uint " + "第" + i + "行,第" + 7 + "列");
				}
				if(!uint.TryParse(words[8], out item.Type4))
				{
					throw new  ArgumentException("数据有误:" + words[8] +" to uint " + "第" + i + "行,第" + 8 + "列");
				}
				if(!uint.TryParse(words[9], out item.Value4))
				{
					throw new  ArgumentException("数据有误:" + words[9] +" to uint " + "第" + i + "行,第" + 9 + "列");
				}

				if (_datas.ContainsKey(item.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + item.ID);
				}

				_datas.Add(item.ID, item);			
			}
			
		}

		/// <summary>
		/// 从Resources中初始化ClansWeekReward对象集合
		/// </summary>
		public static void LoadFromResources()
		{
			// Unlike the binary loader, this does not set loaded until LoadFromString runs. A
			// missing or empty file therefore leaves loaded as it was, with the table cleared.
			Clear();
			string path = string.Empty;
			TextAsset binFile = null;
			// Region 6 uses Table/ClansWeekReward.csv; any other region uses its own folder, for
			// example Localization/Table_2/ClansWeekReward.csv for region 2.
			if(SysEnv.region == 6)
			{
				path = "Table/ClansWeekReward.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/ClansWeekReward.csv";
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
		/// 从Resources中初始化ClansWeekReward对象集合
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			// Set before the asset check, so a missing or empty asset leaves an empty table that
			// is not reloaded until UnLoad.
			loaded = true;
			string path = string.Empty;
			TextAsset binFile = null;
			if(SysEnv.region == 6)
			{
				path = "TableBin/ClansWeekReward.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/ClansWeekReward.bytes";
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
        /// 从Streaming中初始化ClansWeekReward对象集合
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/ClansWeekReward.csv";
				// The file is read before Clear, so if reading throws, the old rows stay. Any read
				// or parse exception is only logged, and the path ignores the region.
				string content = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(content);
			}
			catch (Exception exp)
			{
				Debug.LogError(string.Format("表ClansWeekReward数据有误! ({0})", exp.Message));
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
		/// <returns>ClansWeekReward</returns>
		public static ClansWeekReward Get(uint ID)
		{
			// Throws KeyNotFoundException for an ID that is not in the table, and each Get*
			// accessor below inherits this.
			return datas[ID];
		}

/// <summary>
/// 获取 积分
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetScore(uint ID)
{
	return Get(ID).Score;
}

/// <summary>
/// 获取 种类1
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetType1(uint ID)
{
	return Get(ID).Type1;
}

/// <summary>
/// 获取 值1
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetValue1(uint ID)
{
	return Get(ID).Value1;
}

/// <summary>
/// 获取 种类2
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetType2(uint ID)
{
	return Get(ID).Type2;
}

/// <summary>
/// 获取 值2
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetValue2(uint ID)
{
	return Get(ID).Value2;
}

/// <summary>
/// 获取 种类3
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetType3(uint ID)
{
	return Get(ID).Type3;
}

/// <summary>
/// 获取 值3
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetValue3(uint ID)
{
	return Get(ID).Value3;
}

/// <summary>
/// 获取 种类4
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetType4(uint ID)
{
	return Get(ID).Type4;
}

/// <summary>
/// 获取 值4
/// </summary>
/// <param name="ID"></param>
/// <returns>uint</returns>
public static uint GetValue4(uint ID)
{
	return Get(ID).Value4;
}
		#endregion
		#region const

		#endregion
		/// <summary>
        /// 返回颁发奖励的种类和数值
        /// </summary>
        /// <returns></returns>
        public List<TypeValue> GetRewards()
        {
            // Always returns four entries in slot order 1 to 4. Slots whose type and value are
            // zero come back as entries too.
            List<TypeValue> rewards = new List<TypeValue>();

            rewards.Add(new TypeValue() { type = this.Type1, value = this.Value1 });
            rewards.Add(new TypeValue() { type = this.Type2, value = this.Value2 });
            rewards.Add(new TypeValue() { type = this.Type3, value = this.Value3 });
            rewards.Add(new TypeValue() { type = this.Type4, value = this.Value4 });

            return rewards;
        }

        /// <summary>
        /// 返回已经配置的最大ID
        /// </summary>
        /// <returns></returns>
        public static uint GetMaxID()
        {
            // Starts at 0, so an empty table returns 0, and reading datas here triggers the binary
            // load on first use. With IDs 3, 7 and 5, the scan keeps 3, then 7, and returns 7.
            uint maxID = 0;

            foreach (var data in datas)
            {
                if (data.Value.ID > maxID)
                {
                    maxID = data.Value.ID;
                }
            }

            return maxID;
        }

        // 存储类型和数值对
        public struct TypeValue
        {
            /// <summary>
            /// Each pair is copied from one TypeN/ValueN slot of a row.
            /// </summary>
            public uint type;
            public uint value;
        }
	}
}
