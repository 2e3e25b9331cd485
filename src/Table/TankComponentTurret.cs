/*
 * Keeps a static table of turret component rows keyed by ID, loaded from a binary asset on the
 * first read of datas or from tab-separated text on request. The text paths (LoadFromResources,
 * LoadFromStreaming) clear the shared _datas and call LoadFromString. The binary path clears it,
 * sets loaded and calls LoadFromBinanry. UnLoad resets both the table and loaded, so the next read
 * loads the binary asset again. Armor is kept as one string, and GetArmor(int) splits it into
 * integer parts on demand.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Table
{
	public class TankComponentTurret {
		/// <summary>
		/// Dictionary key. A second row with the same ID makes either parser throw
		/// ArgumentException.
		/// </summary>
		public uint ID;
		public uint Dev;
		public uint Price;
		public uint Level;
		public string Name;
		/// <summary>
		/// Stored as raw text. GetArmor(int) reads it as '/'-separated integers.
		/// </summary>
		public string Armor;
		public uint TurretRotateSpeed;
		public uint View;
		public uint Weight;
		public uint Strength;
		

		
		public TankComponentTurret(){}
		public TankComponentTurret(uint ID, uint Dev, uint Price, uint Level, string Name, string Armor, uint TurretRotateSpeed, uint View, uint Weight, uint Strength) {
			this.ID = ID;
			this.Dev = Dev;
			this.Price = Price;
			this.Level = Level;
			this.Name = Name;
			this.Armor = Armor;
			this.TurretRotateSpeed = TurretRotateSpeed;
			this.View = View;
			this.Weight = Weight;
			this.Strength = Strength;
		}

		/// <summary>
		/// Each text row must split into exactly this many tab-separated cells, matching the ten
		/// fields from ID to Strength.
		/// </summary>
		private static int memberCount = 10;
		
		/// <summary>
		/// Reading this field directly bypasses the lazy binary load done by datas.
		/// </summary>
		public static Dictionary<uint, TankComponentTurret> _datas = new Dictionary<uint, TankComponentTurret>();
		public static Dictionary<uint, TankComponentTurret> datas
		{
			// Lazily loads the binary table on first access; the text loaders also set loaded,
			// so the binary load does not run and their rows are kept.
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
		/// Set before any row is parsed and reset only by UnLoad. After a failed or empty binary
		/// load, the table stays empty rather than reloading on each access.
		/// </summary>
		public static bool loaded = false;
		
		/// <summary>
		/// Layout: an Int32 header length with that many bytes skipped, an Int32 row count, then
		/// each row's fields in declaration order. Uints take four little-endian bytes, and Name
		/// and Armor are length-prefixed strings. Rows are appended to _datas without clearing it,
		/// so the callers clear first.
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
				TankComponentTurret itemBase = new TankComponentTurret();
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
					itemBase.Armor = reader.ReadString();
				}
				{
					itemBase.TurretRotateSpeed = reader.ReadUInt32();
				}
				{
					itemBase.View = reader.ReadUInt32();
				}
				{
					itemBase.Weight = reader.ReadUInt32();
				}
				{
					itemBase.Strength = reader.ReadUInt32();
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
		/// The first two lines are headers. The row number in messages counts lines of the text
		/// from zero, and a throw keeps the rows added up to that point.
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
				// A trailing tab gives 11 cells instead of 10, and a missing cell gives 9. Either
				// ends the load.
				if (values.Length != memberCount)
				{
					Debug.LogError("TankComponentTurret严重错误，表头和表数据长度不一样");
					throw new ArgumentException("TankComponentTurret严重错误，表头和表数据长度不一样");
				}
				
				TankComponentTurret itemBase = new TankComponentTurret();
				// Negative, blank, fractional or out-of-range values (above 4294967295) fail
				// uint.TryParse and stop the load, naming the column.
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
				// Armor is stored without a check here, so a malformed value only fails later,
				// when GetArmor(int) parses it.
				itemBase.Armor = values[5];
				if (!uint.TryParse(values[6], out itemBase.TurretRotateSpeed)) {
					throw new System.ArgumentException("数据有误:" + values[6] + " to uint 第" + i + "行,第6列");
				}
				if (!uint.TryParse(values[7], out itemBase.View)) {
					throw new System.ArgumentException("数据有误:" + values[7] + " to uint 第" + i + "行,第7列");
				}
				if (!uint.TryParse(values[8], out itemBase.Weight)) {
					throw new System.ArgumentException("数据有误:" + values[8] + " to uint 第" + i + "行,第8列");
				}
				if (!uint.TryParse(values[9], out itemBase.Strength)) {
					throw new System.ArgumentException("数据有误:" + values[9] + " to uint 第" + i + "行,第9列");
				}
				
				if (_datas.ContainsKey(itemBase.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + itemBase.ID);
				}
				_datas.Add(itemBase.ID, itemBase);
			}
		}

		/// <summary>
		/// When SysEnv.region equals eLanguageCount, the shared Table path is used. Otherwise
		/// region R maps to Localization/Table_R/TankComponentTurret.csv. A missing or empty asset
		/// is logged and leaves the table cleared with loaded unchanged.
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "Table/TankComponentTurret.csv";
			} else {
				file = "Localization/Table_" + SysEnv.region +"/TankComponentTurret.csv";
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
		/// loaded is set before the asset lookup. If the file is missing, the table stays empty and
		/// datas does not try again.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			loaded = true;
			string file = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == LanguageType.eLanguageCount) {
				file = "TableBin/TankComponentTurret.bytes";
			} else {
				file = "Localization/TableBin_" + SysEnv.region +"/TankComponentTurret.bytes";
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
		/// Errors are swallowed into the log. Rows are cleared beforehand, so existing IDs
		/// do not cause duplicate-key failures.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string file = "Table/TankComponentTurret.csv";
				// The fixed path ignores SysEnv.region. Because the read comes before Clear, a
				// read failure keeps the previous rows.
				string data = FileUtils.ReadStringFromStreaming(file);
				Clear();
				LoadFromString(data);
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("表TankComponentTurret数据有误! ({0})", e.Message));
			}
		}

		/// <summary>
		/// Leaves the table empty so that the next datas access triggers the binary load.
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
		/// The first call may load the table through datas. Get throws KeyNotFoundException for an
		/// unknown ID.
		/// </summary>
		public static bool Contains(uint ID) { return datas.ContainsKey(ID); }	
		public static TankComponentTurret Get(uint ID) { return datas[ID]; }
		public static uint GetDev(uint ID) { return Get(ID).Dev; }
		public static uint GetPrice(uint ID) { return Get(ID).Price; }
		public static uint GetLevel(uint ID) { return Get(ID).Level; }
		public static string GetName(uint ID) { return Get(ID).Name; }
		public static string GetArmor(uint ID) { return Get(ID).Armor; }
		public static uint GetTurretRotateSpeed(uint ID) { return Get(ID).TurretRotateSpeed; }
		public static uint GetView(uint ID) { return Get(ID).View; }
		public static uint GetWeight(uint ID) { return Get(ID).Weight; }
		public static uint GetStrength(uint ID) { return Get(ID).Strength; }
		
		/// <summary>
		/// Shallow copy. Its fields are uints and immutable strings, so edits to the clone leave
		/// the cached row as it was.
		/// </summary>
		public TankComponentTurret Clone() {
			return MemberwiseClone() as TankComponentTurret;
		}
		/// <summary>
		/// Splits Armor on '/' and parses the part at idx: with Armor "30/20/10", GetArmor(1)
		/// returns 20. An idx outside the parts throws IndexOutOfRangeException, and a non-numeric
		/// part throws FormatException. An empty Armor yields one empty part, which int.Parse
		/// rejects. The static GetArmor(uint) returns the unsplit string instead.
		/// </summary>
		public int GetArmor (int idx) {
			string armor = Armor;
			string[] res = armor.Split('/');
			return int.Parse (res [idx]);
		}
	}
}
