/*
 * Loads ActiveSevenLogin rows into a static dictionary keyed by ID; each row is an ID and five
 * reward type/value pairs, all unsigned integers. Access through datas, Contains, Get or a getter
 * runs the binary load from the region's resource path whenever loaded is false.
 * LoadBinFromResources and LoadFromString set that flag, so the data loaded first stays until
 * UnLoad. Because every column is numeric, the text parser checks each value of a row. Both
 * parsers throw on a bad row or a repeated ID, and the rows before it are already stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class ActiveSevenLogin
	{		
		public uint ID;
		public uint RewardType1;
		public uint RewardValue1;
		public uint RewardType2;
		public uint RewardValue2;
		public uint RewardType3;
		public uint RewardValue3;
		public uint RewardType4;
		public uint RewardValue4;
		public uint RewardType5;
		public uint RewardValue5;
		public ActiveSevenLogin()
		{
			
		}
		public ActiveSevenLogin(uint ID,uint RewardType1,uint RewardValue1,uint RewardType2,uint RewardValue2,uint RewardType3,uint RewardValue3,uint RewardType4,uint RewardValue4,uint RewardType5,uint RewardValue5)
		{
			this.ID = ID;
			this.RewardType1 = RewardType1;
			this.RewardValue1 = RewardValue1;
			this.RewardType2 = RewardType2;
			this.RewardValue2 = RewardValue2;
			this.RewardType3 = RewardType3;
			this.RewardValue3 = RewardValue3;
			this.RewardType4 = RewardType4;
			this.RewardValue4 = RewardValue4;
			this.RewardType5 = RewardType5;
			this.RewardValue5 = RewardValue5;
		}
		
		/// <summary>
		/// Eleven fields per text row: the ID plus five type/value pairs.
		/// </summary>
		static readonly int memberCount = 11;//表成员数量
		public static Dictionary<uint,ActiveSevenLogin> _datas=new Dictionary<uint, ActiveSevenLogin>();
		
		public static bool loaded = false;
		
		/// <summary>
		/// The flag is set at the start of the binary load, so a missing or empty resource gives an
		/// empty table that is not retried until UnLoad.
		/// </summary>
		public static Dictionary<uint,ActiveSevenLogin> datas
		{
			// Setting the dictionary does not touch loaded. If it is false, the next read calls
			// LoadBinFromResources, and its Clear empties the assigned dictionary before refilling
			// it.
			set{ _datas = value; }
			get{
				if(!loaded)
				{
					LoadBinFromResources();
				}
				return _datas;
			}
		}
		
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream stream = new MemoryStream(bytes);
			BinaryReader reader = new BinaryReader(stream);
			int length;
			int count;
			// The leading Int32 gives the size of a header block, which is skipped byte by byte;
			// the next Int32 is the row count.
			length = reader.ReadInt32();
			for(int i = 0;i<length;i++)
			{
				
				reader.ReadByte();
			}
			
			count = reader.ReadInt32();
			// Rows are a fixed eleven UInt32 values, 44 bytes each, so a count of 7 means 308
			// bytes of row data after the count.
			for (int row = 0; row < count; row++)
			{
				ActiveSevenLogin table = new ActiveSevenLogin();
				table.ID = reader.ReadUInt32();
				table.RewardType1 = reader.ReadUInt32();
				table.RewardValue1 = reader.ReadUInt32();
				table.RewardType2 = reader.ReadUInt32();
				table.RewardValue2 = reader.ReadUInt32();
				table.RewardType3 = reader.ReadUInt32();
				table.RewardValue3 = reader.ReadUInt32();
				table.RewardType4 = reader.ReadUInt32();
				table.RewardValue4 = reader.ReadUInt32();
				table.RewardType5 = reader.ReadUInt32();
				table.RewardValue5 = reader.ReadUInt32();
				// A repeated ID throws, with the earlier rows already added.
				if (_datas.ContainsKey(table.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + table.ID);
				}
				_datas.Add(table.ID, table);
			}
			reader.Close();
			stream.Close();
		}
		
		public static void LoadFromString(string data)
		{
			loaded = true;
			var theText = data;
			var lines = theText.Split('\n');
			// Starting at 2 skips the two leading lines; i is the zero-based line number used in
			// error text.
			for (int i = 2; i < lines.Length; i++)
			{
				var row = lines[i];
				// Stripping carriage returns handles CRLF line ends; blank lines, such as the one
				// after a final newline, are skipped.
				row = row.Replace("\r", String.Empty);
				if (String.IsNullOrEmpty(row))
					continue;
				var values = row.Split('\t');
				// Any row that does not split into exactly eleven fields throws, after logging,
				// before any value is parsed.
				if(values.Length != memberCount)
				{
					Debug.LogError("ActiveSevenLogin严重错误，表头和表数据长度不一样");
					throw new ArgumentException("ActiveSevenLogin严重错误，表头和表数据长度不一样");
				}
				ActiveSevenLogin table = new ActiveSevenLogin();
				// uint.TryParse rejects empty text, negatives such as -5 and values above
				// 4294967295. The first bad column throws with its index, which matches its
				// position in values.
				if(!uint.TryParse(values[0],out table.ID) )
				{
					throw new ArgumentException("数据有误:" + values[0] +" to uint 第" + i + "行,第0列");
				}
				if(!uint.TryParse(values[1],out table.RewardType1) )
				{
					throw new ArgumentException("数据有误:" + values[1] +" to uint 第" + i + "行,第1列");
				}
				if(!uint.TryParse(values[2],out table.RewardValue1) )
				{
					throw new ArgumentException("数据有误:" + values[2] +" to uint 第" + i + "行,第2列");
				}
				if(!uint.TryParse(values[3],out table.RewardType2) )
				{
					throw new ArgumentException("数据有误:" + values[3] +" to uint 第" + i + "行,第3列");
				}
				if(!uint.TryParse(values[4],out table.RewardValue2) )
				{
					throw new ArgumentException("数据有误:" + values[4] +" to uint 第" + i + "行,第4列");
				}
				if(!uint.TryParse(values[5],out table.RewardType3) )
				{
					throw new ArgumentException("数据有误:" + values[5] +" to uint 第" + i + "行,第5列");
				}
				if(!uint.TryParse(values[6],out table.RewardValue3) )
				{
					throw new ArgumentException("数据有误:" + values[6] +" to uint 第" + i + "行,第6列");
				}
				if(!uint.TryParse(values[7],out table.RewardType4) )
				{
					throw new ArgumentException("数据有误:" + values[7] +" to uint 第" + i + "行,第7列");
				}
				if(!uint.TryParse(values[8],out table.RewardValue4) )
				{
					throw new ArgumentException("数据有误:" + values[8] +" to uint 第" + i + "行,第8列");
				}
				if(!uint.TryParse(values[9],out table.RewardType5) )
				{
					throw new ArgumentException("数据有误:" + values[9] +" to uint 第" + i + "行,第9列");
				}
				if(!uint.TryParse(values[10],out table.RewardValue5) )
				{
					throw new ArgumentException("数据有误:" + values[10] +" to uint 第" + i + "行,第10列");
				}
				
				if (_datas.ContainsKey(table.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + table.ID);
				}
				_datas.Add(table.ID, table);
			}
		}
		/// <summary>
		/// Sets loaded through LoadFromString; a later datas read keeps this instead of loading the
		/// binary resource.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string path = string.Empty;
			TextAsset asset = null;
			// en_US reads from the Table folder; any other region reads from a Localization folder
			// named after SysEnv.region.
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "Table/ActiveSevenLogin.csv";
			}
			else{
				path = "Localization/Table_" + SysEnv.region + "/ActiveSevenLogin.csv";
			}
			
			asset = ResManager.Load2(path) as TextAsset;
			// When the asset is missing, the table is already cleared and loaded is unchanged, so
			// a false flag lets the next datas read load the binary file.
			if (asset == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			string data = asset.text;
			if (String.IsNullOrEmpty(data))
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			LoadFromString(data);
		}
		
		public static void LoadBinFromResources()
		{
			Clear();
			// Set before any early return, so a failed lookup still counts as loaded.
			loaded = true;
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "TableBin/ActiveSevenLogin.bytes";
			}
			else{
				path = "Localization/TableBin_" + SysEnv.region + "/ActiveSevenLogin.bytes";
			}
			
			asset = ResManager.Load2(path) as TextAsset;
			if (asset == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			byte[] data = asset.bytes;
			if (data == null || data.Length == 0)
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			LoadFromBinanry(data);
		}
		
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/ActiveSevenLogin.csv";
				// The streaming path has no region variant. Reading before Clear means a failed
				// read keeps the old rows, while a parse failure leaves a partial table; the
				// exception is only logged.
				string data = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(data);
			}
			catch(Exception e)
			{
				Debug.LogError(string.Format("表ActiveSevenLogin数据有误! ({0})", e.Message));
			}
		}
		
		public static void UnLoad()
		{
			Clear();
			// Lets the next datas access run the binary load again.
			loaded = false;
		}

	    public static void Clear()
        {
            // Clears the same instance in place; the null check covers a null assigned through
            // datas.
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }
		        
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}
		 
        public static ActiveSevenLogin Get(uint ID)
        {
            // Goes through datas, so it may load the table first. Unknown IDs throw
            // KeyNotFoundException, which every getter below passes on.
            return datas[ID];
        }	
		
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
		public static uint GetRewardValue4(uint ID)
        {
            return Get(ID).RewardValue4; 
        }
		public static uint GetRewardType5(uint ID)
        {
            return Get(ID).RewardType5; 
        }
		public static uint GetRewardValue5(uint ID)
        {
            return Get(ID).RewardValue5; 
        }
    }
}
