/*
 * Keeps a static table of pilot damage rows keyed by ID: a name, two descriptions and two
 * key-value strings. The first read of datas loads the binary asset unless loaded is set.
 * LoadFromResources and LoadFromStreaming clear the rows and parse tab-separated text through
 * LoadFromString. UnLoad empties the table and resets loaded, so the next read reloads the binary
 * asset.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Table
{
	public class TankDamagePilot {
		/// <summary>
		/// Dictionary key. Either parser throws ArgumentException when an ID repeats.
		/// </summary>
		public uint ID;
		public string Name;
		public string Desc1;
		public string Desc2;
		public string KeyValue1;
		public string KeyValue2;
		

		
		public TankDamagePilot(){}
		public TankDamagePilot(uint ID, string Name, string Desc1, string Desc2, string KeyValue1, string KeyValue2) {
			this.ID = ID;
			this.Name = Name;
			this.Desc1 = Desc1;
			this.Desc2 = Desc2;
			this.KeyValue1 = KeyValue1;
			this.KeyValue2 = KeyValue2;
		}

		/// <summary>
		/// The six fields from ID to KeyValue2. A text row with a different cell count aborts the
		/// load.
		/// </summary>
		private static int memberCount = 6;
		
		public static Dictionary<uint, TankDamagePilot> _datas = new Dictionary<uint, TankDamagePilot>();
		public static Dictionary<uint, TankDamagePilot> datas
		{
			get
			{
				// Lazy binary load on first access; the text loaders also set loaded.
				if (!loaded)
				{
					LoadBinFromResources();
				}
				return _datas;
			}
			set
			{
				_datas = value;
			}
		}
		public static bool loaded = false;
		
		/// <summary>
		/// Expects an Int32 header length followed by that many skipped bytes, then an Int32 row
		/// count. Each row is a four-byte little-endian ID followed by five length-prefixed strings
		/// in declaration order. A writer that orders them differently shifts every later field.
		/// </summary>
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream stream = new MemoryStream(bytes);
			BinaryReader reader = new BinaryReader(stream);
			
			int headCount = reader.ReadInt32();
			for (int i = 0; i < headCount; i++)
			{
				reader.ReadByte();
			}
			
			int rowCount = reader.ReadInt32();
			for (int k = 0; k < rowCount; k++) {
				TankDamagePilot itemBase = new TankDamagePilot();
				{
					itemBase.ID = reader.ReadUInt32();
				}
				{
					itemBase.Name = reader.ReadString();
				}
				{
					itemBase.Desc1 = reader.ReadString();
				}
				{
					itemBase.Desc2 = reader.ReadString();
				}
				{
					itemBase.KeyValue1 = reader.ReadString();
				}
				{
					itemBase.KeyValue2 = reader.ReadString();
				}
				
				if (_datas.ContainsKey(itemBase.ID)) {
					throw new System.ArgumentException("数据有误,主键重复:" + itemBase.ID);
				}
				_datas.Add(itemBase.ID, itemBase);
			}
			reader.Close();
			stream.Close();
		}

		/// <summary>
		/// Starts at the third line, since two header lines come first. It drops '\r' from CRLF
		/// text and skips blank lines.
		/// </summary>
		public static void LoadFromString(string data)
		{
			loaded = true;
			string s = data;
			string[] sValues = s.Split('\n');
			for (int i = 2; i < sValues.Length; ++i)
			{
				string str = sValues[i];
				str = str.Replace("\r", string.Empty);
				if (string.IsNullOrEmpty(str))
					continue;
				string[] values = str.Split(new[] { '\t' });
				if (values.Length != memberCount)
				{
					Debug.LogError("TankDamagePilot严重错误，表头和表数据长度不一样");
					throw new ArgumentException("TankDamagePilot严重错误，表头和表数据长度不一样");
				}
				
				TankDamagePilot itemBase = new TankDamagePilot();
				// ID is the only parsed column. The other five cells are copied verbatim, so only
				// the cell count and ID are validated.
				if (!uint.TryParse(values[0], out itemBase.ID)) {
					throw new System.ArgumentException("数据有误:" + values[0] + " to uint 第" + i + "行,第0列");
				}
				itemBase.Name = values[1];
				itemBase.Desc1 = values[2];
				itemBase.Desc2 = values[3];
				itemBase.KeyValue1 = values[4];
				itemBase.KeyValue2 = values[5];
				
				if (_datas.ContainsKey(itemBase.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + itemBase.ID);
				}
				_datas.Add(itemBase.ID, itemBase);
			}
		}

		/// <summary>
		/// SysEnv.region picks the path: eLanguageCount uses Table/TankDamagePilot.csv, and region
		/// R uses Localization/Table_R/TankDamagePilot.csv. On a missing or empty asset, the table
		/// is left cleared and loaded unchanged.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "Table/TankDamagePilot.csv";
			} else {
				file = "Localization/Table_" + SysEnv.region +"/TankDamagePilot.csv";
			}
			textAsset = ResManager.Load2(file) as TextAsset;
			if (textAsset == null)
			{
				Debug.LogError(file + " 不存在！！！！");
				return;
			}
			string data = textAsset.text;
			if (string.IsNullOrEmpty(data))
			{
				Debug.LogError(file + " 没有内容");
				return;
			}
			LoadFromString(data);
		}

		/// <summary>
		/// loaded is set before the lookup, so a missing asset leaves an empty table that datas
		/// will not reload.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			loaded = true;
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "TableBin/TankDamagePilot.bytes";
			} else {
				file = "Localization/TableBin_" + SysEnv.region +"/TankDamagePilot.bytes";
			}
			textAsset = ResManager.Load2(file) as TextAsset;
			if (textAsset == null)
			{
				Debug.LogError(file + " 不存在！！！！");
				return;
			}
			byte[] bytes = textAsset.bytes;
			if (bytes == null || bytes.Length ==0)
			{
				Debug.LogError(file + " 没有内容");
				return;
			}
			LoadFromBinanry(bytes);
		}
		
		/// <summary>
		/// Errors are logged, not thrown; it clears prior rows first.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string file = "Table/TankDamagePilot.csv";
				// The path does not depend on SysEnv.region. Clear runs only after the read
				// succeeds.
				string data = FileUtils.ReadStringFromStreaming(file);
				Clear();
				LoadFromString(data);
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("表TankDamagePilot数据有误! ({0})", e.Message));
			}
		}

		/// <summary>
		/// Forces the next datas access to load the binary table.
		/// </summary>
		public static void UnLoad()
		{
			Clear();
			loaded = false;
		}
		public static void Clear()
		{
			if (_datas != null && _datas.Count > 0)
				_datas.Clear();
		}

		/// <summary>
		/// These go through datas, so they may load it first. Get throws KeyNotFoundException for
		/// an absent ID.
		/// </summary>
		public static bool Contains(uint ID) { return datas.ContainsKey(ID); }	
		public static TankDamagePilot Get(uint ID) { return datas[ID]; }
		public static string GetName(uint ID) { return Get(ID).Name; }
		public static string GetDesc1(uint ID) { return Get(ID).Desc1; }
		public static string GetDesc2(uint ID) { return Get(ID).Desc2; }
		public static string GetKeyValue1(uint ID) { return Get(ID).KeyValue1; }
		public static string GetKeyValue2(uint ID) { return Get(ID).KeyValue2; }
		
	}
}
