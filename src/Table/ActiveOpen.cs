/*
 * Keeps every ActiveOpen row in one static dictionary keyed by ID. The rows come from a binary
 * resource or tab-separated text, with the path chosen by SysEnv.region, or from a streaming copy.
 * Reads through datas, Contains, Get and the field getters run the binary load on first use unless
 * loaded is already set. LoadBinFromResources and LoadFromString both set that flag, so the first
 * data loaded stays until UnLoad resets it. The two parsers only add rows, so each caller here
 * clears first; otherwise a reload throws at the first repeated ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class ActiveOpen
	{		
		public uint ID;
		public string Btime;
		public string Etime;
		public string Title;
		public string DESC;
		public string Rewards;
		public string ICON;
		public string JUMP;
		public ActiveOpen()
		{
			
		}
		public ActiveOpen(uint ID,string Btime,string Etime,string Title,string DESC,string Rewards,string ICON,string JUMP)
		{
			this.ID = ID;
			this.Btime = Btime;
			this.Etime = Etime;
			this.Title = Title;
			this.DESC = DESC;
			this.Rewards = Rewards;
			this.ICON = ICON;
			this.JUMP = JUMP;
		}
		
		static readonly int memberCount = 8;//表成员数量
		public static Dictionary<uint,ActiveOpen> _datas=new Dictionary<uint, ActiveOpen>();
		
		public static bool loaded = false;
		
		/// <summary>
		/// First read triggers a binary load. loaded is set before the load runs, so a missing or
		/// empty resource leaves the table empty and is not retried on later reads until UnLoad.
		/// </summary>
		public static Dictionary<uint,ActiveOpen> datas
		{
			// Assigning here leaves loaded as it is. While it is false, the next read runs
			// LoadBinFromResources, whose Clear empties the assigned dictionary itself before
			// refilling it.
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
			// The header is an Int32 byte count followed by that many bytes, which are skipped
			// unread; with a count of 12 the row count sits at offset 16.
			length = reader.ReadInt32();
			for(int i = 0;i<length;i++)
			{
				
				reader.ReadByte();
			}
			
			// Each row is a UInt32 ID followed by seven length-prefixed strings in field order; a
			// resource written in another order would shift every value.
			count = reader.ReadInt32();
			for (int row = 0; row < count; row++)
			{
				ActiveOpen table = new ActiveOpen();
				table.ID = reader.ReadUInt32();
				table.Btime = reader.ReadString();
				table.Etime = reader.ReadString();
				table.Title = reader.ReadString();
				table.DESC = reader.ReadString();
				table.Rewards = reader.ReadString();
				table.ICON = reader.ReadString();
				table.JUMP = reader.ReadString();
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
			// Index 2 skips the first two lines. Error messages report this zero-based index, so
			// the third line of the file shows as 2.
			for (int i = 2; i < lines.Length; i++)
			{
				var row = lines[i];
				row = row.Replace("\r", String.Empty);
				if (String.IsNullOrEmpty(row))
					continue;
				var values = row.Split('\t');
				if(values.Length != memberCount)
				{
					Debug.LogError("ActiveOpen严重错误，表头和表数据长度不一样");
					throw new ArgumentException("ActiveOpen严重错误，表头和表数据长度不一样");
				}
				ActiveOpen table = new ActiveOpen();
				// TryParse fails on an empty field, on a negative such as -1, or on a value above
				// 4294967295. The throw leaves earlier rows in place, with loaded already true.
				if(!uint.TryParse(values[0],out table.ID) )
				{
					throw new ArgumentException("数据有误:" + values[0] +" to uint 第" + i + "行,第0列");
				}
				table.Btime = values[1];
				table.Etime = values[2];
				table.Title = values[3];
				table.DESC = values[4];
				table.Rewards = values[5];
				table.ICON = values[6];
				table.JUMP = values[7];
				
				if (_datas.ContainsKey(table.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + table.ID);
				}
				_datas.Add(table.ID, table);
			}
		}
		/// <summary>
		/// Text load from Resources. Like the binary load, it sets loaded, via LoadFromString, so a
		/// later datas read will keep this rather than reload from binary.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "Table/ActiveOpen.csv";
			}
			else{
				path = "Localization/Table_" + SysEnv.region + "/ActiveOpen.csv";
			}
			
			asset = ResManager.Load2(path) as TextAsset;
			// Clear has run but loaded is unchanged. If it was false, the next datas read falls
			// back to the binary load; if it was true, the table stays empty.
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
			loaded = true;
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "TableBin/ActiveOpen.bytes";
			}
			else{
				path = "Localization/TableBin_" + SysEnv.region + "/ActiveOpen.bytes";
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
				string path = "Table/ActiveOpen.csv";
				// Reading before Clear keeps the current rows when the read fails. A parse failure
				// after Clear leaves a partial table, and either exception is only logged.
				string data = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(data);
			}
			catch(Exception e)
			{
				Debug.LogError(string.Format("表ActiveOpen数据有误! ({0})", e.Message));
			}
		}
		
		public static void UnLoad()
		{
			Clear();
			loaded = false;
		}

	    public static void Clear()
        {
            // Empties the existing instance instead of replacing it, so code holding the
            // dictionary sees it empty; the null check covers a null assigned through datas.
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }
		        
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}
		 
        public static ActiveOpen Get(uint ID)
        {
            // Going through datas can trigger the first load. A missing ID throws
            // KeyNotFoundException, which every getter below passes on.
            return datas[ID];
        }	
		
		public static string GetBtime(uint ID)
        {
            return Get(ID).Btime; 
        }
		public static string GetEtime(uint ID)
        {
            return Get(ID).Etime; 
        }
		public static string GetTitle(uint ID)
        {
            return Get(ID).Title; 
        }
		public static string GetDESC(uint ID)
        {
            return Get(ID).DESC; 
        }
		public static string GetRewards(uint ID)
        {
            return Get(ID).Rewards; 
        }
		public static string GetICON(uint ID)
        {
            return Get(ID).ICON; 
        }
		public static string GetJUMP(uint ID)
        {
            return Get(ID).JUMP; 
        }
    }
}
