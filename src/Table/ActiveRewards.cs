/*
 * Keeps the ActiveRewards rows in one static dictionary keyed by ID; each row is an ID, a DESC
 * string, a Num and four type/value pairs of unsigned integers. The first read through datas,
 * Contains, Get or a getter loads the region's binary resource. LoadFromResources and
 * LoadFromStreaming parse tab-separated text instead, and once loaded is set by either path, no
 * lazy load replaces the data until UnLoad. Both parsers only add to the dictionary and rely on
 * their callers to clear it first; both throw on a repeated ID or a malformed field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class ActiveRewards
	{		
		public uint ID;
		public string DESC;
		public uint Num;
		public uint RewardType1;
		public uint RewardValue1;
		public uint RewardType2;
		public uint RewardValue2;
		public uint RewardType3;
		public uint RewardValue3;
		public uint RewardType4;
		public uint RewardValue4;
		public ActiveRewards()
		{
			
		}
		public ActiveRewards(uint ID,string DESC,uint Num,uint RewardType1,uint RewardValue1,uint RewardType2,uint RewardValue2,uint RewardType3,uint RewardValue3,uint RewardType4,uint RewardValue4)
		{
			this.ID = ID;
			this.DESC = DESC;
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
		/// Each text row must split into exactly this many tab-separated fields, one per field of
		/// the class.
		/// </summary>
		static readonly int memberCount = 11;//表成员数量
		public static Dictionary<uint,ActiveRewards> _datas=new Dictionary<uint, ActiveRewards>();
		
		public static bool loaded = false;
		
		/// <summary>
		/// loaded is raised before the resource is looked up, so a missing or empty binary file
		/// leaves an empty table that later reads do not retry until UnLoad.
		/// </summary>
		public static Dictionary<uint,ActiveRewards> datas
		{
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
			// Skips a header block whose byte length is given by the leading Int32; the row count
			// follows it.
			length = reader.ReadInt32();
			for(int i = 0;i<length;i++)
			{
				
				reader.ReadByte();
			}
			
			count = reader.ReadInt32();
			for (int row = 0; row < count; row++)
			{
				// A row is a UInt32 ID, a length-prefixed DESC string, then nine UInt32 values of
				// four bytes each; with an empty DESC a row takes 4 + 1 + 36 = 41 bytes.
				ActiveRewards table = new ActiveRewards();
				table.ID = reader.ReadUInt32();
				table.DESC = reader.ReadString();
				table.Num = reader.ReadUInt32();
				table.RewardType1 = reader.ReadUInt32();
				table.RewardValue1 = reader.ReadUInt32();
				table.RewardType2 = reader.ReadUInt32();
				table.RewardValue2 = reader.ReadUInt32();
				table.RewardType3 = reader.ReadUInt32();
				table.RewardValue3 = reader.ReadUInt32();
				table.RewardType4 = reader.ReadUInt32();
				table.RewardValue4 = reader.ReadUInt32();
				// A repeated ID throws, leaving the rows read before it in the dictionary.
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
			for (int i = 2; i < lines.Length; i++)
			{
				var row = lines[i];
				row = row.Replace("\r", String.Empty);
				if (String.IsNullOrEmpty(row))
					continue;
				var values = row.Split('\t');
				// A trailing tab adds an empty field, so a row meant to have 11 fields splits into
				// 12 and throws here.
				if(values.Length != memberCount)
				{
					Debug.LogError("ActiveRewards严重错误，表头和表数据长度不一样");
					throw new ArgumentException("ActiveRewards严重错误，表头和表数据长度不一样");
				}
				ActiveRewards table = new ActiveRewards();
				if(!uint.TryParse(values[0],out table.ID) )
				{
					throw new ArgumentException("数据有误:" + values[0] +" to uint 第" + i + "行,第0列");
				}
				table.DESC = values[1];
				// The numeric columns are parsed in order, and the first failure throws with its
				// index in values; for example, a Num of "abc" fails at column 2.
				if(!uint.TryParse(values[2],out table.Num) )
				{
					throw new ArgumentException("数据有误:" + values[2] +" to uint 第" + i + "行,第2列");
				}
				if(!uint.TryParse(values[3],out table.RewardType1) )
				{
					throw new ArgumentException("数据有误:" + values[3] +" to uint 第" + i + "行,第3列");
				}
				if(!uint.TryParse(values[4],out table.RewardValue1) )
				{
					throw new ArgumentException("数据有误:" + values[4] +" to uint 第" + i + "行,第4列");
				}
				if(!uint.TryParse(values[5],out table.RewardType2) )
				{
					throw new ArgumentException("数据有误:" + values[5] +" to uint 第" + i + "行,第5列");
				}
				if(!uint.TryParse(values[6],out table.RewardValue2) )
				{
					throw new ArgumentException("数据有误:" + values[6] +" to uint 第" + i + "行,第6列");
				}
				if(!uint.TryParse(values[7],out table.RewardType3) )
				{
					throw new ArgumentException("数据有误:" + values[7] +" to uint 第" + i + "行,第7列");
				}
				if(!uint.TryParse(values[8],out table.RewardValue3) )
				{
					throw new ArgumentException("数据有误:" + values[8] +" to uint 第" + i + "行,第8列");
				}
				if(!uint.TryParse(values[9],out table.RewardType4) )
				{
					throw new ArgumentException("数据有误:" + values[9] +" to uint 第" + i + "行,第9列");
				}
				if(!uint.TryParse(values[10],out table.RewardValue4) )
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
		/// Sets loaded through LoadFromString, so the next datas read keeps this text data instead
		/// of the binary table.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "Table/ActiveRewards.csv";
			}
			else{
				path = "Localization/Table_" + SysEnv.region + "/ActiveRewards.csv";
			}
			
			asset = ResManager.Load2(path) as TextAsset;
			// Clear has already emptied the table and loaded is left as it was, so if it is still
			// false, the next datas read loads the binary file instead.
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
			// Set before the path is resolved, so the early returns below still count as loaded.
			loaded = true;
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "TableBin/ActiveRewards.bytes";
			}
			else{
				path = "Localization/TableBin_" + SysEnv.region + "/ActiveRewards.bytes";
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
				string path = "Table/ActiveRewards.csv";
				// This path ignores SysEnv.region. Because the read comes before Clear, a failed
				// read keeps the old rows; a failure during parsing leaves a partial table and is
				// only logged.
				string data = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(data);
			}
			catch(Exception e)
			{
				Debug.LogError(string.Format("表ActiveRewards数据有误! ({0})", e.Message));
			}
		}
		
		public static void UnLoad()
		{
			Clear();
			// Clearing loaded makes the next datas access repeat the binary load.
			loaded = false;
		}

	    public static void Clear()
        {
            // Clears in place, so any caller holding this dictionary sees it emptied; the null
            // test covers a null set through datas.
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }
		        
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}
		 
        public static ActiveRewards Get(uint ID)
        {
            // Triggers the lazy load when needed. An unknown ID throws KeyNotFoundException, and
            // each GetX below forwards it.
            return datas[ID];
        }	
		
		public static string GetDESC(uint ID)
        {
            return Get(ID).DESC; 
        }
		public static uint GetNum(uint ID)
        {
            return Get(ID).Num; 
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
    }
}
