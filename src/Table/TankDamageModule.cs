/*
 * Keeps a static table of damage module rows keyed by ID, each with two description texts, a
 * repair time and two key-value strings. The first read of datas loads the binary asset unless
 * loaded is already set. The text loaders clear the table and feed LoadFromString, which parses
 * tab-separated rows after two header lines. UnLoad clears the rows and resets loaded so the next
 * read reloads the binary asset.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Table
{
	public class TankDamageModule {
		/// <summary>
		/// Dictionary key. A repeated ID in either source throws ArgumentException.
		/// </summary>
		public uint ID;
		public string Desc1;
		public string Desc2;
		/// <summary>
		/// The only numeric column besides ID. The text parser rejects any cell here that is not a
		/// valid uint.
		/// </summary>
		public uint repairTime;
		public string KeyValue1;
		public string KeyValue2;
		

		
		public TankDamageModule(){}
		public TankDamageModule(uint ID, string Desc1, string Desc2, uint repairTime, string KeyValue1, string KeyValue2) {
			this.ID = ID;
			this.Desc1 = Desc1;
			this.Desc2 = Desc2;
			this.repairTime = repairTime;
			this.KeyValue1 = KeyValue1;
			this.KeyValue2 = KeyValue2;
		}

		/// <summary>
		/// Matches the six fields from ID to KeyValue2. A text row with any other cell count stops
		/// the load.
		/// </summary>
		private static int memberCount = 6;
		
		public static Dictionary<uint, TankDamageModule> _datas = new Dictionary<uint, TankDamageModule>();
		public static Dictionary<uint, TankDamageModule> datas
		{
			get
			{
				// On first access the binary table is loaded; loading from text alone also sets
				// loaded.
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
		/// <summary>
		/// Set before any row is read and cleared only by UnLoad. A failed load therefore leaves an
		/// empty or partial table that is not reloaded automatically.
		/// </summary>
		public static bool loaded = false;
		
		/// <summary>
		/// Expects an Int32 header length with that many bytes skipped, an Int32 row count, then
		/// per row: ID, Desc1, Desc2, repairTime, KeyValue1, KeyValue2. Uints are four
		/// little-endian bytes and strings are length-prefixed. The order must match the writer
		/// exactly.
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
				TankDamageModule itemBase = new TankDamageModule();
				{
					itemBase.ID = reader.ReadUInt32();
				}
				{
					itemBase.Desc1 = reader.ReadString();
				}
				{
					itemBase.Desc2 = reader.ReadString();
				}
				{
					itemBase.repairTime = reader.ReadUInt32();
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
		/// Skips the two header lines, strips '\r' and ignores blank lines. The row number in
		/// messages counts lines of the text from zero.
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
					Debug.LogError("TankDamageModule严重错误，表头和表数据长度不一样");
					throw new ArgumentException("TankDamageModule严重错误，表头和表数据长度不一样");
				}
				
				TankDamageModule itemBase = new TankDamageModule();
				// Blank, negative or non-integer IDs fail here. Rows parsed before the failure
				// stay in the table.
				if (!uint.TryParse(values[0], out itemBase.ID)) {
					throw new System.ArgumentException("数据有误:" + values[0] + " to uint 第" + i + "行,第0列");
				}
				// The text columns are copied verbatim, and an empty cell becomes an empty string.
				itemBase.Desc1 = values[1];
				itemBase.Desc2 = values[2];
				if (!uint.TryParse(values[3], out itemBase.repairTime)) {
					throw new System.ArgumentException("数据有误:" + values[3] + " to uint 第" + i + "行,第3列");
				}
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
		/// eLanguageCount selects the shared Table path, and any other region R selects
		/// Localization/Table_R/TankDamageModule.csv. A missing or empty asset leaves the table
		/// cleared with loaded unchanged.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "Table/TankDamageModule.csv";
			} else {
				file = "Localization/Table_" + SysEnv.region +"/TankDamageModule.csv";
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
		/// Sets loaded before looking up the asset, so a missing file gives an empty table that is
		/// not retried.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			loaded = true;
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "TableBin/TankDamageModule.bytes";
			} else {
				file = "Localization/TableBin_" + SysEnv.region +"/TankDamageModule.bytes";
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
		/// Logs instead of throwing, and clears existing rows first.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string file = "Table/TankDamageModule.csv";
				// Reads a fixed path regardless of SysEnv.region. A failed read happens before
				// Clear, so the old rows survive.
				string data = FileUtils.ReadStringFromStreaming(file);
				Clear();
				LoadFromString(data);
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("表TankDamageModule数据有误! ({0})", e.Message));
			}
		}

		/// <summary>
		/// The next read of datas loads the binary table again.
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
		/// These go through datas and may trigger the first load. Get throws KeyNotFoundException
		/// when the ID is absent.
		/// </summary>
		public static bool Contains(uint ID) { return datas.ContainsKey(ID); }	
		public static TankDamageModule Get(uint ID) { return datas[ID]; }
		public static string GetDesc1(uint ID) { return Get(ID).Desc1; }
		public static string GetDesc2(uint ID) { return Get(ID).Desc2; }
		public static uint GetrepairTime(uint ID) { return Get(ID).repairTime; }
		public static string GetKeyValue1(uint ID) { return Get(ID).KeyValue1; }
		public static string GetKeyValue2(uint ID) { return Get(ID).KeyValue2; }
		
	}
}
