/*
 * Loads the Affiche table, one ID and one Tip string per row, into a static dictionary keyed by
 * ID. It loads from a binary resource on first access through datas, Contains, Get or GetTip, or
 * from tab-separated text through LoadFromResources or LoadFromStreaming. Each loader clears the
 * dictionary before parsing. Once the binary load or the text parser sets loaded, lazy loading
 * does not run again until UnLoad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class Affiche
	{		
		public uint ID;
		public string Tip;
		public Affiche()
		{
			
		}
		public Affiche(uint ID,string Tip)
		{
			this.ID = ID;
			this.Tip = Tip;
		}
		
		static readonly int memberCount = 2;//表成员数量
		public static Dictionary<uint,Affiche> _datas=new Dictionary<uint, Affiche>();
		
		public static bool loaded = false;
		
		public static Dictionary<uint,Affiche> datas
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
		
		/// <summary>
		/// Reads an Int32 header length and skips that many bytes. It then reads an Int32 row count
		/// and, for each row, a UInt32 ID followed by a length-prefixed Tip string.
		/// </summary>
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream stream = new MemoryStream(bytes);
			BinaryReader reader = new BinaryReader(stream);
			int length;
			int count;
			length = reader.ReadInt32();
			for(int i = 0;i<length;i++)
			{
				
				reader.ReadByte();
			}
			
			count = reader.ReadInt32();
			for (int row = 0; row < count; row++)
			{
				Affiche table = new Affiche();
				table.ID = reader.ReadUInt32();
				table.Tip = reader.ReadString();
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
			// The first two lines are never parsed; i is reported zero-based in error messages.
			for (int i = 2; i < lines.Length; i++)
			{
				var row = lines[i];
				row = row.Replace("\r", String.Empty);
				if (String.IsNullOrEmpty(row))
					continue;
				var values = row.Split('\t');
				// Tip cannot contain a tab: a row with an ID, a tab, and text holding another tab
				// splits into three fields and throws.
				if(values.Length != memberCount)
				{
					Debug.LogError("Affiche严重错误，表头和表数据长度不一样");
					throw new ArgumentException("Affiche严重错误，表头和表数据长度不一样");
				}
				Affiche table = new Affiche();
				if(!uint.TryParse(values[0],out table.ID) )
				{
					throw new ArgumentException("数据有误:" + values[0] +" to uint 第" + i + "行,第0列");
				}
				// Tip is stored unparsed, so an empty field gives an empty string.
				table.Tip = values[1];
				
				if (_datas.ContainsKey(table.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + table.ID);
				}
				_datas.Add(table.ID, table);
			}
		}
		/// <summary>
		/// If the asset is missing or empty, the table stays cleared and loaded keeps its old
		/// value; when that value is false, the next datas read loads the binary file.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "Table/Affiche.csv";
			}
			else{
				path = "Localization/Table_" + SysEnv.region + "/Affiche.csv";
			}
			
			asset = ResManager.Load2(path) as TextAsset;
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
			// Set before the lookup, so a missing resource is not retried until UnLoad.
			loaded = true;
			string path = string.Empty;
			TextAsset asset = null;
			if (SysEnv.region == SysLanguage.en_US)
			{
				path = "TableBin/Affiche.bytes";
			}
			else{
				path = "Localization/TableBin_" + SysEnv.region + "/Affiche.bytes";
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
				string path = "Table/Affiche.csv";
				// The file is read before Clear, so a failed read leaves the previous rows in
				// place; exceptions are logged, not rethrown.
				string data = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(data);
			}
			catch(Exception e)
			{
				Debug.LogError(string.Format("表Affiche数据有误! ({0})", e.Message));
			}
		}
		
		public static void UnLoad()
		{
			Clear();
			loaded = false;
		}

	    public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }
		        
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}
		 
        public static Affiche Get(uint ID)
        {
            // An unknown ID throws KeyNotFoundException, and GetTip passes it on.
            return datas[ID];
        }	
		
		public static string GetTip(uint ID)
        {
            return Get(ID).Tip; 
        }
    }
}
