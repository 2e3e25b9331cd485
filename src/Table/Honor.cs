/*
 * Loads honor rows (ID, type, name, icon, level amounts and two descriptions) into a static
 * dictionary keyed by ID. The rows come from a binary asset on first access to datas, or from
 * tab-separated text. Each row also carries runtime progress fields that neither format fills:
 * callers set count, then CalculateLevelAndProgress turns it into a level index, the amount within
 * that level and a progress fraction. GetMedals returns the shared rows filtered by type, so
 * progress written on them is visible through the table.
 */
namespace Table
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class Honor
	{
		/// <summary>
		/// ID
		/// </summary>
		public uint ID;
		/// <summary>
		/// 类型
		/// </summary>
		public uint Type;
		/// <summary>
		/// 名称
		/// </summary>
		public string Name;
		/// <summary>
		/// icon
		/// </summary>
		public string Icon;
		/// <summary>
		/// 等级
		/// </summary>
		public string Level;
		/// <summary>
		/// 描述1 获得奖章
		/// </summary>
		public string DES1;
		/// <summary>
		/// 描述2 获得奖励
		/// </summary>
		public string DES2;

		/// <summary>
		/// Runtime progress state, not read from either table; Reset zeroes all of it. count is the
		/// input to CalculateLevelAndProgress, which writes level, currentLevel, currentLevelTotal
		/// and progress.
		/// </summary>
		public int add;
		public int count;
		public int level;
		public int currentLevelTotal;
		public float progress;
		public int currentLevel;
		public Honor()
		{
		}
		public Honor(uint ID, uint Type, string Name, string Icon, string Level, string DES1, string DES2)
		{
			this.ID = ID;
			this.Type = Type;
			this.Name = Name;
			this.Icon = Icon;
			this.Level = Level;
			this.DES1 = DES1;
			this.DES2 = DES2;
		}

		/// <summary>
		/// Seven columns per text row; the runtime fields are not columns.
		/// </summary>
		private static int memberCount = 7;
		public static Dictionary<uint, Honor> _datas = new Dictionary<uint, Honor>();
		public static Dictionary<uint, Honor> datas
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
		/// Reads an int32 skip count and an int32 row count, then per row two uint32 values and
		/// five length-prefixed strings in field order.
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
				Honor dat = new Honor();
				dat.ID = br.ReadUInt32();
				dat.Type = br.ReadUInt32();
				dat.Name = br.ReadString();
				dat.Icon = br.ReadString();
				dat.Level = br.ReadString();
				dat.DES1 = br.ReadString();
				dat.DES2 = br.ReadString();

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
		/// Only ID and Type are parsed here; Level stays a raw string until
		/// CalculateLevelAndProgress parses it.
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
					UnityEngine.Debug.LogError("Honor严重错误，表头和表数据长度不一样");
					throw (new ArgumentException("Honor严重错误，表头和表数据长度不一样"));
				}

				Honor dat = new Honor();
				if (!uint.TryParse(strArr[0], out dat.ID)) { throw (new ArgumentException("数据有误:" + strArr[0] + " to uint 第" + i + "行,第0列")); }
				if (!uint.TryParse(strArr[1], out dat.Type)) { throw (new ArgumentException("数据有误:" + strArr[1] + " to uint 第" + i + "行,第1列")); }
				dat.Name = strArr[2];
				dat.Icon = strArr[3];
				dat.Level = strArr[4];
				dat.DES1 = strArr[5];
				dat.DES2 = strArr[6];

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
				path = "Table/Honor.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/Honor.csv";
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
		public static void LoadBinFromResources()
		{
			Clear();
			// 加载表格数据
			loaded = true;
			string path = string.Empty;
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "TableBin/Honor.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/Honor.bytes";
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
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/Honor.csv";
				string text = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(text);
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("表Honor数据有误! ({0})", ex.Message));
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
		/// Throws KeyNotFoundException for an unknown ID, as do the getters below.
		/// </summary>
		public static Honor Get(uint ID)
		{
			return datas[ID];
		}

		public static uint GetType(uint ID)
		{
			return Get(ID).Type;
		}
		public static string GetName(uint ID)
		{
			return Get(ID).Name;
		}
		public static string GetIcon(uint ID)
		{
			return Get(ID).Icon;
		}
		public static string GetLevel(uint ID)
		{
			return Get(ID).Level;
		}
		public static string GetDES1(uint ID)
		{
			return Get(ID).DES1;
		}
		public static string GetDES2(uint ID)
		{
			return Get(ID).DES2;
		}

		/// <summary>
		/// 重置成绩数值
		/// </summary>
		public void Reset()
		{
			this.count = 0;
			this.level = 0;
			this.currentLevelTotal = 0;
			this.progress = 0.0f;
			this.add = 0;
			this.currentLevel = 0;

			// With count zeroed and a positive first amount, an achievement row ends at level 0
			// with currentLevel 0 and progress 0.
			CalculateLevelAndProgress();
		}
		
		/// <summary>
		/// 通过等级和总值计算当前值和当前进度
		/// </summary>
		public void CalculateLevelAndProgress()
		{
			// Only achievement rows are computed; rows of other types keep their current values.
			if(this.Type == (int)EMeritType.Achievement)
			{
				// Level holds pipe-separated per-level amounts such as 10|20|30. int.Parse throws
				// FormatException on an empty or non-numeric entry.
				string[] splitArray = this.Level.Split('|');
				List<int> levels = new List<int>();
				foreach (var sp in splitArray)
				{
					levels.Add(int.Parse(sp));
				}

				int count = this.count;
				int i = 0;
				// Subtracts each level's amount while the remainder exceeds it. A count exactly
				// equal to a level amount stays at that level as full progress. A count beyond the
				// sum of all amounts stops at the top level as full progress.
				for (; i < levels.Count - 1 && count - levels[i] > 0; count -= levels[i], i++)
				{
				}
				// Worked example with amounts 10|20|30 and count 25: taking 10 leaves 15, which is
				// below 20. That gives level 1, currentLevel 15, total 20 and progress 0.75. With
				// count 75, the loop stops at the last index with 45 left, which is capped to 30,
				// giving progress 1.
				this.currentLevel = Math.Min(count, levels[i]);
				this.level = i;
				this.currentLevelTotal = levels[i];
				this.progress = currentLevel / (float)currentLevelTotal; 
			}
		}
		/// <summary>
		/// 按类型查找奖章
		/// </summary>
		public static List<Honor> GetMedals(int type)
		{
			// Returns the table's own row objects in dictionary enumeration order; an unmatched
			// type gives an empty list.
			List<Honor> medals = new List<Honor>();
			foreach (var meriteItem in datas.Values)
			{
				if (meriteItem.Type == type)
				{
					medals.Add(meriteItem);
				}
			}
			return medals;
		}
	}
}
