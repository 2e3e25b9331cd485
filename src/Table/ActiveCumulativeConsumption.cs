/*
 * Holds a table of ten uint columns keyed by ID, a Num column plus four reward type and value
 * pairs, in one static dictionary shared by every loader and lookup. The region's binary asset is
 * the default source, loaded on the first read of datas; LoadFromResources and LoadFromStreaming
 * parse tab-separated text instead. LoadFromBinanry and LoadFromString add rows without clearing,
 * so the resource and streaming loaders clear first. A repeated ID within one load throws
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Table
{
	public class ActiveCumulativeConsumption
	{
		public uint ID;
		public uint Num;
		public uint RewardType1;
		public uint RewardValue1;
		public uint RewardType2;
		public uint RewardValue2;
		public uint RewardType3;
		public uint RewardValue3;
		public uint RewardType4;
		public uint RewardValue4;

		public ActiveCumulativeConsumption ()
		{}

        public ActiveCumulativeConsumption(uint ID, uint Num, uint RewardType1, uint RewardValue1, uint RewardType2, uint RewardValue2, uint RewardType3, uint RewardValue3, uint RewardType4, uint RewardValue4)
		{
			this.ID = ID;
			this.Num = Num;
			this.RewardType1 = RewardType1;
			this.RewardValue1 = RewardValue1;
			this.RewardType2 = RewardType2;
			this.RewardValue2 = RewardValue2;
			this.RewardType3 = RewardType3;
			this.RewardValue3 = RewardValue3;
			this.RewardType4 = RewardType4;
			this.RewardValue4 = RewardValue4;
		}
		
		/// <summary>
		/// Number of tab-separated columns a text row must have, one per field; adding a field
		/// means raising this and updating both parsers together.
		/// </summary>
		private static int memberCount = 10;//表的成员数量

		/// <summary>
		/// Public and reassignable through datas; every loader writes into whichever dictionary
		/// this currently holds.
		/// </summary>
		public static Dictionary<uint,ActiveCumulativeConsumption> _datas = new Dictionary<uint,ActiveCumulativeConsumption>();
		#region
		public static bool loaded = false;
		public static Dictionary<uint,ActiveCumulativeConsumption> datas
		{
			get 
			{
				// A read of datas triggers the binary load once; text loading also marks the
				// table loaded, so the next read keeps it.
				if (!loaded)
					LoadBinFromResources();
				return _datas;
			}
			// Replacing the dictionary does not touch loaded; if loaded is false, the next read
			// clears the new dictionary and fills it from the binary asset.
			set
			{
				_datas = value;
			}
		}
		
        /// <summary>
        /// Reads a little-endian layout: an Int32 header length, that many skipped bytes, an Int32
        /// row count, then ten UInt32 values per row in field order, 40 bytes each. A 2-byte header
        /// and 3 rows make 4 + 2 + 4 + 120 = 130 bytes. Data that is cut short ends in
        /// EndOfStreamException from BinaryReader.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            Stream memoryStream = new MemoryStream(bytes);
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            int num1 = binaryReader.ReadInt32();
            for (int i = 0; i < num1; i++)
                binaryReader.ReadByte();
            int num2 = binaryReader.ReadInt32();
            for (int j = 0; j < num2; j++)
            {
                ActiveCumulativeConsumption temp = new ActiveCumulativeConsumption();
                temp.ID = binaryReader.ReadUInt32();
                temp.Num = binaryReader.ReadUInt32();
                temp.RewardType1 = binaryReader.ReadUInt32();
                temp.RewardValue1 = binaryReader.ReadUInt32();
                temp.RewardType2 = binaryReader.ReadUInt32();
                temp.RewardValue2 = binaryReader.ReadUInt32();
                temp.RewardType3 = binaryReader.ReadUInt32();
                temp.RewardValue3 = binaryReader.ReadUInt32();
                temp.RewardType4 = binaryReader.ReadUInt32();
                temp.RewardValue4 = binaryReader.ReadUInt32();
                // A duplicate ID aborts the load with the earlier rows already added.
                if (_datas.ContainsKey(temp.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + temp.ID);
                }
                _datas.Add(temp.ID, temp);
            }
            binaryReader.Close();
            memoryStream.Close();
        }

		/// <summary>
		/// Parses text whose first two lines are headers; loaded is set at once, so even a failing
		/// parse stops the getter from loading the binary afterwards.
		/// </summary>
		public static void LoadFromString(string data)
		{
			loaded = true;
			string[] lineArray = data.Split('\n');
			// Index n is zero-based over the split lines and is the row number printed in the
			// errors: the file's third line is n = 2.
			for (int n = 2; n < lineArray.Length; ++n)
			{
				string line = lineArray[n];
				// Removing \r lets CRLF files parse; empty lines, such as the one after a final
				// newline, are skipped rather than failing the column check.
				line = line.Replace("\r",string.Empty);
				if (string.IsNullOrEmpty(line))
					continue;
				string[] column = line.Split('\t');
				// A row with ten values and a trailing tab splits into eleven columns and throws
				// here.
				if (column.Length != memberCount)
				{
					UnityEngine.Debug.LogError("ActiveCumulativeConsumption严重错误，表头和表数据长度不一样");
					throw new ArgumentException("ActiveCumulativeConsumption严重错误，表头和表数据长度不一样");
				}
				ActiveCumulativeConsumption temp = new ActiveCumulativeConsumption();
				// Each cell must parse as a uint; a blank, negative or decimal cell throws with
				// its line and column index.
				if (!uint.TryParse(column[0], out temp.ID))
				{
					throw new ArgumentException("数据有误:" + column[0] + " to uint 第" + n + "行,第0列");
				}
				if (!uint.TryParse(column[1], out temp.Num))
				{
					throw new ArgumentException("数据有误:" + column[1] + " to uint 第" + n + "行,第1列");
				}
				if (!uint.TryParse(column[2], out temp.RewardType1))
				{
					throw new ArgumentException("数据有误:" + column[2] + " to uint 第" + n + "行,第2列");
				}
				if (!uint.TryParse(column[3], out temp.RewardValue1))
				{
					throw new ArgumentException("数据有误:" + column[3] + " to uint 第" + n + "行,第3列");
				}
				if (!uint.TryParse(column[4], out temp.RewardType2))
				{
					throw new ArgumentException("数据有误:" + column[4] + " to uint 第" + n + "行,第4列");
				}
				if (!uint.TryParse(column[5], out temp.RewardValue2))
				{
					throw new ArgumentException("数据有误:" + column[5] + " to uint 第" + n + "行,第5列");
				}
				if (!uint.TryParse(column[6], out temp.RewardType3))
				{
					throw new ArgumentException("数据有误:" + column[6] + " to uint 第" + n + "行,第6列");
				}
				if (!uint.TryParse(column[7], out temp.RewardValue3))
				{
					throw new ArgumentException("数据有误:" + column[7] + " to uint 第" + n + "行,第7列");
				}
				if (!uint.TryParse(column[8], out temp.RewardType4))
				{
					throw new ArgumentException("数据有误:" + column[8] + " to uint 第" + n + "行,第8列");
				}
				if (!uint.TryParse(column[9], out temp.RewardValue4))
				{
					throw new ArgumentException("数据有误:" + column[9] + " to uint 第" + n + "行,第9列");
				}
				if (_datas.ContainsKey(temp.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + temp.ID);
				}
				_datas.Add(temp.ID,temp);
			}
		}
		
		public static void LoadFromResources ()
		{
			Clear();
			string path = string.Empty;
            // Any region other than 6 reads a per-region folder, for example
            // Localization/Table_2/ActiveCumulativeConsumption.csv for region 2.
            if (SysEnv.region == 6)
            {
                path = "Table/ActiveCumulativeConsumption.csv"; 
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/ActiveCumulativeConsumption.csv"; 
            }
			
			UnityEngine.TextAsset ta = ResManager.Load2(path) as UnityEngine.TextAsset;
			// On a missing or empty asset this logs and returns after Clear, so the table is empty
			// and loaded keeps its old value.
			if (ta == null)
			{
				UnityEngine.Debug.LogError(path + " 不存在！！！！");
				return ;
			}
			string data = ta.text;
			if (string.IsNullOrEmpty(data))
			{
				UnityEngine.Debug.LogError(path+" 没有内容");
				return ;
			}	
			LoadFromString(data);
		}

        public static void LoadBinFromResources()
        {
            Clear();
            // Marked loaded before reading, so a failed lookup leaves the table empty and is not
            // retried until UnLoad.
            loaded = true;
            string path = string.Empty;
            // Same region rule as the text path, with TableBin in place of Table and .bytes in
            // place of .csv.
            if (SysEnv.region == 6)
            {
                path = "TableBin/ActiveCumulativeConsumption.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/ActiveCumulativeConsumption.bytes";
            }

            UnityEngine.TextAsset ta = ResManager.Load2(path) as UnityEngine.TextAsset;
            if (ta == null)
            {
                UnityEngine.Debug.LogError(path + " 不存在！！！！");
                return;
            }
            byte[] datas = ta.bytes;
            if (datas == null || datas.Length == 0)
            {
                UnityEngine.Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromBinanry(datas);
        }
		
		public static void LoadFromStreaming ()
		{
			// ReadStringFromStreaming runs before Clear, so a failed read leaves the old rows in
			// place; any exception is logged and swallowed, and a parse error can leave a partial
			// table marked loaded.
			try 
			{
				// Uses the root Table folder whatever the region.
				string path = "Table/ActiveCumulativeConsumption.csv";
				string data= FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(data);
			}
			catch(Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("表ActiveCumulativeConsumption数据有误! ({0})", ex.Message));
			}
		}
		
		/// <summary>
		/// After this the table reads as unloaded, and the next datas access reloads from the
		/// binary asset.
		/// </summary>
		public static void UnLoad ()
		{
			Clear ();
			loaded = false;
		}
		
		public static void Clear()
		{
			if (_datas == null || _datas.Count == 0)
				return;
			_datas.Clear();
		}
		#endregion
		
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}
		/// <summary>
		/// Indexes the dictionary directly, so an absent ID throws KeyNotFoundException; Contains
		/// checks first and also triggers the lazy load.
		/// </summary>
		public static ActiveCumulativeConsumption Get(uint ID)
		{
			return datas[ID];
		}
		
		public static uint GetNum(uint ID)
		{
			return Get(ID).Num;
		}
		
		/// <summary>
		/// Reward slot k is RewardTypek with RewardValuek, read from columns 2k and 2k + 1; slot 1
		/// uses columns 2 and 3.
		/// </summary>
		public static uint GetRewardType1(uint ID)
		{
			return Get(ID).RewardType1;
		}
		
		public static uint GetRewardValue1(uint ID)
		{
			return Get(ID).RewardValue1;
		}
		
		public static uint GetRewardType2(uint ID)
		{
			return Get(ID).RewardType2;
		}
		
		public static uint GetRewardValue2(uint ID)
		{
			return Get(ID).RewardValue2;
		}
		
		public static uint GetRewardType3(uint ID)
		{
			return Get(ID).RewardType3;
		}
		
		public static uint GetRewardValue3(uint ID)
		{
			return Get(ID).RewardValue3;
		}
		
		public static uint GetRewardType4(uint ID)
		{
			return Get(ID).RewardType4;
		}
		
		/// <summary>
		/// Like every accessor here, this loads the table on first use through Get and datas.
		/// </summary>
		public static uint GetRewardValue4(uint ID)
		{
			return Get(ID).RewardValue4;
		}
		

	}
}
