/*
 * Loads hurt-tip rows (ID, tip text, icon name and an integer color) into a static dictionary
 * keyed by ID. The first read of datas loads the binary asset for the current region. The resource
 * and streaming loaders read tab-separated text instead, and each clears the shared dictionary
 * before filling it. Lookups throw for unknown IDs, so Contains guards the optional ones.
 */
namespace Table
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class HurtTips
	{
		/// <summary>
		/// 编号
		/// </summary>
		public uint ID;
		/// <summary>
		/// 游戏提示
		/// </summary>
		public string Tip;
		/// <summary>
		/// icon名称
		/// </summary>
		public string ICON;
		/// <summary>
		/// color
		/// </summary>
		public int COLOR;
		
		public HurtTips()
		{
		}
		public HurtTips(uint ID, string Tip, string ICON, int COLOR)
		{
			this.ID = ID;
			this.Tip = Tip;
			this.ICON = ICON;
			this.COLOR = COLOR;
		}

		/// <summary>
		/// Four columns per text row, matching the fields parsed below.
		/// </summary>
		private static int memberCount = 4;
		public static Dictionary<uint, HurtTips> _datas = new Dictionary<uint, HurtTips>();
		/// <summary>
		/// Loads on first read. The setter replaces the dictionary that every loader and Clear then
		/// act on.
		/// </summary>
		public static Dictionary<uint, HurtTips> datas
		{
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

		public static bool loaded = false;

		/// <summary>
		/// Layout is an int32 skip count, an int32 row count, then per row a uint32 ID, two
		/// length-prefixed strings and an int32 color. A duplicate ID throws with the earlier rows
		/// already added.
		/// </summary>
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream ms = new MemoryStream(bytes);
			BinaryReader br = new BinaryReader(ms);
			int  ignoreCount = br.ReadInt32();
			for (int i = 0; i < ignoreCount; i++)
			{
				br.ReadByte();
			}

			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				HurtTips dat = new HurtTips();
				dat.ID = br.ReadUInt32();
				dat.Tip = br.ReadString();
				dat.ICON = br.ReadString();
				dat.COLOR = br.ReadInt32();

				if (_datas.ContainsKey(dat.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + dat.ID);
				}
				_datas.Add(dat.ID, dat);
			}
			br.Close();
			ms.Close();
		}

		/// <summary>
		/// Skips the first two lines as headers, strips carriage returns and drops blank lines.
		/// COLOR must parse as a signed int; any other value throws with its zero-based line index
		/// in the message.
		/// </summary>
		public static void LoadFromString(string data)
		{
			loaded = true;
			string text = data;
			string[] lines = text.Split('\n');
			for (int i = 2; i < lines.Length; i++)
			{
				string line = lines[i];
				line = line.Replace("\r", string.Empty);
				if (string.IsNullOrEmpty(line))
					continue;

				string[] strArr = line.Split('\t');
				if (strArr.Length != memberCount)
				{
					UnityEngine.Debug.LogError("HurtTips严重错误，表头和表数据长度不一样");
					throw (new ArgumentException("HurtTips严重错误，表头和表数据长度不一样"));
				}

				HurtTips dat = new HurtTips();
				if (!uint.TryParse(strArr[0], out dat.ID)) { throw (new ArgumentException("数据有误:" + strArr[0] + " to uint 第" + i + "行,第0列")); }
				dat.Tip = strArr[1];
				dat.ICON = strArr[2];
				if (!int.TryParse(strArr[3], out dat.COLOR)) { throw (new ArgumentException("数据有误:" + strArr[3] + " to int 第" + i + "行,第3列")); }

				if (_datas.ContainsKey(dat.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + dat.ID);
				}
				_datas.Add(dat.ID, dat);
			}
		}

		public static void LoadFromResources()
		{
			Clear();
			// 加载表格数据
			string path = string.Empty;
			// The MAX region value selects the default folder; another region, for example 2,
			// reads Localization/Table_2/HurtTips.csv.
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "Table/HurtTips.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/HurtTips.csv";
			}
			var asset = ResManager.Load2(path) as UnityEngine.TextAsset;
			if (asset == null)
			{
				UnityEngine.Debug.LogError(path + " 不存在！！！！");
				return;
			}
			string text = asset.text;
			if (string.IsNullOrEmpty(text))
			{
				UnityEngine.Debug.LogError(path + " 没有内容");
				return;
			}
			LoadFromString(text);
		}
		/// <summary>
		/// loaded is set before the asset checks, so a missing file leaves the table empty for the
		/// rest of the session unless UnLoad is called.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			// 加载表格数据
			loaded = true;
			string path = string.Empty;
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "TableBin/HurtTips.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/HurtTips.bytes";
			}
			var asset = ResManager.Load2(path) as UnityEngine.TextAsset;
			if (asset == null)
			{
				UnityEngine.Debug.LogError(path + " 不存在！！！！");
				return;
			}
			byte[] bytes = asset.bytes;
			if (bytes == null || bytes.Length == 0)
			{
				UnityEngine.Debug.LogError(path + " 没有内容");
				return;
			}
			LoadFromBinanry(bytes);
		}
		/// <summary>
		/// The file is read first and cleared only after a successful read, so a read that throws
		/// keeps the current rows. Errors are logged and not rethrown.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/HurtTips.csv";
				string text = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(text);
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("表HurtTips数据有误! ({0})", ex.Message));
			}
		}
		/// <summary>
		/// Resetting loaded makes the next datas access reload the binary asset.
		/// </summary>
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
		/// <summary>
		/// Throws KeyNotFoundException for an unknown ID; GetTip, GetICON and GetCOLOR do the same.
		/// </summary>
		public static HurtTips Get(uint ID)
		{
			return datas[ID];
		}

		public static string GetTip(uint ID)
		{
			return Get(ID).Tip;
		}
		public static string GetICON(uint ID)
		{
			return Get(ID).ICON;
		}
		public static int GetCOLOR(uint ID)
		{
			return Get(ID).COLOR;
		}
	}
}
