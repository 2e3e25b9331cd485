/*
 * Loads the tip table (ID, tip text, icon name) into a static dictionary keyed by ID. The table
 * comes from a binary asset on first access, or from tab-separated text through the resource or
 * streaming loaders. Every loader clears the shared dictionary before filling it, and lookups go
 * through datas, so they trigger the load. GetCurrent walks the tips in ID order with a static
 * cursor that wraps around.
 */
namespace Table
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class GameTips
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

		public GameTips()
		{
		}
		public GameTips(uint ID, string Tip, string ICON)
		{
			this.ID = ID;
			this.Tip = Tip;
			this.ICON = ICON;
		}

		/// <summary>
		/// Each text row must split into exactly three columns: ID, tip and icon.
		/// </summary>
		private static int memberCount = 3;
		public static Dictionary<uint, GameTips> _datas = new Dictionary<uint, GameTips>();
		public static Dictionary<uint, GameTips> datas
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
		/// Reads an int32 skip count and an int32 row count, then per row a uint32 ID and two
		/// length-prefixed strings.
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
				GameTips dat = new GameTips();
				dat.ID = br.ReadUInt32();
				dat.Tip = br.ReadString();
				dat.ICON = br.ReadString();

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
		/// Tip and icon are taken verbatim, so a tab inside tip text adds a column and fails the
		/// count check.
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
					UnityEngine.Debug.LogError("GameTips严重错误，表头和表数据长度不一样");
					throw (new ArgumentException("GameTips严重错误，表头和表数据长度不一样"));
				}

				GameTips dat = new GameTips();
				if (!uint.TryParse(strArr[0], out dat.ID)) { throw (new ArgumentException("数据有误:" + strArr[0] + " to uint 第" + i + "行,第0列")); }
				dat.Tip = strArr[1];
				dat.ICON = strArr[2];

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
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "Table/GameTips.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/GameTips.csv";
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
		/// Because loaded is set before the asset checks, a missing asset leaves the table empty
		/// with no retry on later reads.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			// 加载表格数据
			loaded = true;
			string path = string.Empty;
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "TableBin/GameTips.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/GameTips.bytes";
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
		/// The text is read before Clear, so a read that throws keeps the current rows. Errors are
		/// logged, not thrown.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/GameTips.csv";
				string text = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(text);
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("表GameTips数据有误! ({0})", ex.Message));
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
		/// <summary>
		/// Throws KeyNotFoundException for an unknown ID, as do GetTip and GetICON.
		/// </summary>
		public static GameTips Get(uint ID)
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
		/// <summary>
		/// 取得现在的数据
		/// </summary>
		private static uint currentIdx = 1;
		/// <summary>
		/// Expects IDs to run from 1 to the row count with no gaps, or Get throws. With three tips,
		/// successive calls return IDs 1, 2, 3, then wrap to 1. The cursor is static and UnLoad
		/// does not reset it.
		/// </summary>
		public static GameTips GetCurrent()
		{
			GameTips g =  Get(currentIdx);
			currentIdx++;
			if (currentIdx > datas.Count)
			{
				currentIdx = 1;
			}
			return g;
		}
	}
}
