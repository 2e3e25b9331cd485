/*
 * Keeps one static, in-memory table of track component rows keyed by ID, filled from either a
 * binary asset or tab-separated text. Readers go through datas, or through Contains, Get and the
 * Get* helpers built on it. The first read runs LoadBinFromResources unless loaded is already
 * true. LoadFromResources and LoadFromStreaming clear the cache and pass text to LoadFromString.
 * UnLoad empties the cache and resets loaded, so the next read loads the binary table again. Both
 * parsers only add to the shared _datas and throw on a repeated ID, so the wrapper loaders clear
 * it first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Table
{
	public class TankComponentTrack {
		/// <summary>
		/// Dictionary key. Both parsers throw ArgumentException when a row carries an ID that is
		/// already stored.
		/// </summary>
		public uint ID;
		public uint Dev;
		public uint Price;
		public uint Level;
		public string Name;
		public uint LoadBearing;
		public uint WheelSpeed;
		public uint Weight;
		public uint Strenght;
		

		
		public TankComponentTrack(){}
		public TankComponentTrack(uint ID, uint Dev, uint Price, uint Level, string Name, uint LoadBearing, uint WheelSpeed, uint Weight, uint Strenght) {
			this.ID = ID;
			this.Dev = Dev;
			this.Price = Price;
			this.Level = Level;
			this.Name = Name;
			this.LoadBearing = LoadBearing;
			this.WheelSpeed = WheelSpeed;
			this.Weight = Weight;
			this.Strenght = Strenght;
		}

		/// <summary>
		/// Number of tab-separated cells each text row must have, one per field from ID to
		/// Strenght. A row with any other count aborts LoadFromString.
		/// </summary>
		private static int memberCount = 9;
		
		/// <summary>
		/// Shared by every loader and getter. Reading it directly skips the lazy load that datas
		/// performs.
		/// </summary>
		public static Dictionary<uint, TankComponentTrack> _datas = new Dictionary<uint, TankComponentTrack>();
		public static Dictionary<uint, TankComponentTrack> datas
		{
			// First access loads the binary table; the text loaders also set loaded, so data
			// loaded only from text is kept and not replaced by the binary table here.
			get
			{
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
		/// LoadBinFromResources and LoadFromString set this before reading any row, and only UnLoad
		/// clears it. A binary load that finds no file, or a text parse that throws, is therefore
		/// not retried on the next read.
		/// </summary>
		public static bool loaded = false;
		
		/// <summary>
		/// Reads an Int32 header length and skips that many bytes, then reads an Int32 row count.
		/// Each row follows with its fields in declaration order: each uint as four little-endian
		/// bytes and Name as a length-prefixed string. The writer must use the same order, because
		/// one field out of place shifts every later read. Rows are added to whatever _datas
		/// already holds.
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
				TankComponentTrack itemBase = new TankComponentTrack();
				{
					itemBase.ID = reader.ReadUInt32();
				}
				{
					itemBase.Dev = reader.ReadUInt32();
				}
				{
					itemBase.Price = reader.ReadUInt32();
				}
				{
					itemBase.Level = reader.ReadUInt32();
				}
				{
					itemBase.Name = reader.ReadString();
				}
				{
					itemBase.LoadBearing = reader.ReadUInt32();
				}
				{
					itemBase.WheelSpeed = reader.ReadUInt32();
				}
				{
					itemBase.Weight = reader.ReadUInt32();
				}
				{
					itemBase.Strenght = reader.ReadUInt32();
				}
				
				if (_datas.ContainsKey(itemBase.ID)) {
					throw new System.ArgumentException("数据有误,主键重复:" + itemBase.ID);
				}
				_datas.Add(itemBase.ID, itemBase);
			}
			reader.Close();
			stream.Close();
		}

		public static void LoadFromString(string data)
		{
			loaded = true;
			string s = data;
			string[] sValues = s.Split('\n');
			for (int i = 2; i < sValues.Length; ++i)
			{
				string str = sValues[i];
				// Removes the carriage return left by CRLF line endings, so the last cell parses
				// as a plain number.
				str = str.Replace("\r", string.Empty);
				// Blank lines are skipped rather than rejected, including the empty piece after a
				// trailing newline.
				if (string.IsNullOrEmpty(str))
					continue;
				string[] values = str.Split(new[] { '\t' });
				// For example, a row that ends in an extra tab splits into 10 cells instead of 9,
				// and the whole load stops here.
				if (values.Length != memberCount)
				{
					Debug.LogError("TankComponentTrack严重错误，表头和表数据长度不一样");
					throw new ArgumentException("TankComponentTrack严重错误，表头和表数据长度不一样");
				}
				
				TankComponentTrack itemBase = new TankComponentTrack();
				// uint.TryParse rejects blank cells, negative values such as -1, decimals and
				// values above 4294967295. Any such cell ends the load with the column number in
				// the message, and rows added before it stay. Name is the only column copied
				// without a check.
				if (!uint.TryParse(values[0], out itemBase.ID)) {
					throw new System.ArgumentException("数据有误:" + values[0] + " to uint 第" + i + "行,第0列");
				}
				if (!uint.TryParse(values[1], out itemBase.Dev)) {
					throw new System.ArgumentException("数据有误:" + values[1] + " to uint 第" + i + "行,第1列");
				}
				if (!uint.TryParse(values[2], out itemBase.Price)) {
					throw new System.ArgumentException("数据有误:" + values[2] + " to uint 第" + i + "行,第2列");
				}
				if (!uint.TryParse(values[3], out itemBase.Level)) {
					throw new System.ArgumentException("数据有误:" + values[3] + " to uint 第" + i + "行,第3列");
				}
				itemBase.Name = values[4];
				if (!uint.TryParse(values[5], out itemBase.LoadBearing)) {
					throw new System.ArgumentException("数据有误:" + values[5] + " to uint 第" + i + "行,第5列");
				}
				if (!uint.TryParse(values[6], out itemBase.WheelSpeed)) {
					throw new System.ArgumentException("数据有误:" + values[6] + " to uint 第" + i + "行,第6列");
				}
				if (!uint.TryParse(values[7], out itemBase.Weight)) {
					throw new System.ArgumentException("数据有误:" + values[7] + " to uint 第" + i + "行,第7列");
				}
				if (!uint.TryParse(values[8], out itemBase.Strenght)) {
					throw new System.ArgumentException("数据有误:" + values[8] + " to uint 第" + i + "行,第8列");
				}
				
				if (_datas.ContainsKey(itemBase.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + itemBase.ID);
				}
				_datas.Add(itemBase.ID, itemBase);
			}
		}

		/// <summary>
		/// SysEnv.region selects the path. eLanguageCount uses the shared Table folder, and any
		/// other value becomes part of the folder name: region R gives
		/// Localization/Table_R/TankComponentTrack.csv. If the asset is missing or empty, the
		/// method logs and returns with the table cleared and loaded left unchanged.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "Table/TankComponentTrack.csv";
			} else {
				file = "Localization/Table_" + SysEnv.region +"/TankComponentTrack.csv";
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
		/// Unlike LoadFromResources, this sets loaded before the asset is found. A missing or empty
		/// file therefore leaves the table empty, and later Get calls throw KeyNotFoundException
		/// instead of retrying.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			loaded = true;
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "TableBin/TankComponentTrack.bytes";
			} else {
				file = "Localization/TableBin_" + SysEnv.region +"/TankComponentTrack.bytes";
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
		/// Parse errors are logged instead of thrown. Cached rows are cleared first, so calling
		/// this after another load does not hit duplicate IDs.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string file = "Table/TankComponentTrack.csv";
				// The file is read before Clear, so if the read throws, the rows already cached
				// stay. The path is fixed and ignores SysEnv.region.
				string data = FileUtils.ReadStringFromStreaming(file);
				Clear();
				LoadFromString(data);
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("表TankComponentTrack数据有误! ({0})", e.Message));
			}
		}

		/// <summary>
		/// The next access to datas reloads the binary table.
		/// </summary>
		public static void UnLoad()
		{
			Clear();
			loaded = false;
		}
		public static void Clear()
		{
			// The null check covers a null assigned through the datas setter.
			if (_datas != null && _datas.Count > 0)
				_datas.Clear();
		}

		/// <summary>
		/// These go through datas, so the first call may load the table. Get throws
		/// KeyNotFoundException for an absent ID, so call Contains first when the ID may not exist.
		/// </summary>
		public static bool Contains(uint ID) { return datas.ContainsKey(ID); }	
		public static TankComponentTrack Get(uint ID) { return datas[ID]; }
		public static uint GetDev(uint ID) { return Get(ID).Dev; }
		public static uint GetPrice(uint ID) { return Get(ID).Price; }
		public static uint GetLevel(uint ID) { return Get(ID).Level; }
		public static string GetName(uint ID) { return Get(ID).Name; }
		public static uint GetLoadBearing(uint ID) { return Get(ID).LoadBearing; }
		public static uint GetWheelSpeed(uint ID) { return Get(ID).WheelSpeed; }
		public static uint GetWeight(uint ID) { return Get(ID).Weight; }
		public static uint GetStrenght(uint ID) { return Get(ID).Strenght; }
		
		/// <summary>
		/// Shallow copy. Every field is a uint or an immutable string, so changing the copy does
		/// not alter the cached row.
		/// </summary>
		public TankComponentTrack Clone() {
			return MemberwiseClone() as TankComponentTrack;
		}
	}
}
