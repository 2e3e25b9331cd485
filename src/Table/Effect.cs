/*
 * Holds the effect table in a static dictionary keyed by ID. Each row has a name, a size flag, a
 * type byte, a sound ID, a sound-on-effect flag, and a sound delay and lifetime in milliseconds.
 * The first read of datas loads the region's binary asset, while LoadFromResources and
 * LoadFromStreaming read tab-separated text instead. Each loader clears the shared dictionary
 * before filling it. Lookups by ID throw for unknown keys, a lazily built index serves lookups by
 * EffectName, and two helpers convert delay and lifetime to seconds.
 */
namespace Table
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	public class Effect
	{
		/// <summary>
		/// 特效ID
		/// </summary>
		public uint ID;
		/// <summary>
		/// 特效名称
		/// </summary>
		public string EffectName;
		/// <summary>
		/// 是否特效体积
		/// </summary>
		public bool IsSize;
		/// <summary>
		/// 特效类型A->场景特效，B->技能特效,C->UI特效
		/// </summary>
		public byte Type;
		/// <summary>
		/// 音效ID
		/// </summary>
		public uint Sound;
		/// <summary>
		/// 是否特效身上预设音效
		/// </summary>
		public bool SoundToEffect;
		/// <summary>
		/// 音效播放延时(毫秒)
		/// </summary>
		public uint Delay;
		/// <summary>
		/// 特效存在时间(毫秒)
		/// </summary>
		public uint Time;

		public Effect()
		{
		}
		public Effect(uint ID, string EffectName, bool IsSize, byte Type, uint Sound, bool SoundToEffect, uint Delay, uint Time)
		{
			this.ID = ID;
			this.EffectName = EffectName;
			this.IsSize = IsSize;
			this.Type = Type;
			this.Sound = Sound;
			this.SoundToEffect = SoundToEffect;
			this.Delay = Delay;
			this.Time = Time;
		}

		/// <summary>
		/// Number of columns each text row must split into; it must stay equal to the number of
		/// fields parsed below.
		/// </summary>
		private static int memberCount = 8;
		public static Dictionary<uint, Effect> _datas = new Dictionary<uint, Effect>();
		/// <summary>
		/// The first read runs the binary load, so Contains, Get and every getter below load the
		/// table on demand.
		/// </summary>
		public static Dictionary<uint, Effect> datas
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
		/// Layout is an int32 count of bytes to skip, an int32 row count, then per row the eight
		/// fields in declaration order, with strings in BinaryReader's length-prefixed form. Rows
		/// are added to whatever _datas already holds. A duplicate ID throws after the earlier rows
		/// are added, and truncated input ends in EndOfStreamException.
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
				Effect dat = new Effect();
				dat.ID = br.ReadUInt32();
				dat.EffectName = br.ReadString();
				dat.IsSize = br.ReadBoolean();
				dat.Type = br.ReadByte();
				dat.Sound = br.ReadUInt32();
				dat.SoundToEffect = br.ReadBoolean();
				dat.Delay = br.ReadUInt32();
				dat.Time = br.ReadUInt32();

				if (_datas.ContainsKey(dat.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + dat.ID);
				}
				_datas.Add(dat.ID, dat);
			}
			br.Close();
			ms.Close();
		}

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
					UnityEngine.Debug.LogError("Effect严重错误，表头和表数据长度不一样");
					throw (new ArgumentException("Effect严重错误，表头和表数据长度不一样"));
				}

				Effect dat = new Effect();
				if (!uint.TryParse(strArr[0], out dat.ID)) { throw (new ArgumentException("数据有误:" + strArr[0] + " to uint 第" + i + "行,第0列")); }
				dat.EffectName = strArr[1];
				int intIsSize = 0;
				if (!int.TryParse(strArr[2], out intIsSize)) { throw (new ArgumentException("数据有误:" + strArr[2] + " to int 第" + i + "行,第2列")); } dat.IsSize =  intIsSize == 1;
				if (!byte.TryParse(strArr[3], out dat.Type)) { throw (new ArgumentException("数据有误:" + strArr[3] + " to byte 第" + i + "行,第3列")); }
				if (!uint.TryParse(strArr[4], out dat.Sound)) { throw (new ArgumentException("数据有误:" + strArr[4] + " to uint 第" + i + "行,第4列")); }
				int intSoundToEffect = 0;
				if (!int.TryParse(strArr[5], out intSoundToEffect)) { throw (new ArgumentException("数据有误:" + strArr[5] + " to int 第" + i + "行,第5列")); } dat.SoundToEffect =  intSoundToEffect == 1;
				if (!uint.TryParse(strArr[6], out dat.Delay)) { throw (new ArgumentException("数据有误:" + strArr[6] + " to uint 第" + i + "行,第6列")); }
				if (!uint.TryParse(strArr[7], out dat.Time)) { throw (new ArgumentException("数据有误:" + strArr[7] + " to uint 第" + i + "行,第7列")); }

				if (_datas.ContainsKey(dat.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + dat.ID);
				}
				_datas.Add(dat.ID, dat);
			}
		}

		public static void LoadFromResources()
		{
			// Clear runs before the load, so a missing or empty asset leaves the table empty
			// rather than stale. LoadFromString sets loaded, so a later read of datas keeps the
			// rows loaded from text.
			Clear();
			// 加载表格数据
			string path = string.Empty;
			// The MAX region value picks the default folder, and any other region reads its own
			// copy; for example, region 3 gives Localization/Table_3/Effect.csv.
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "Table/Effect.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/Effect.csv";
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
		/// Because loaded is set before the asset checks, the datas getter does not retry after a
		/// missing or empty asset.
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			// 加载表格数据
			loaded = true;
			string path = string.Empty;
			if (SysEnv.region == (int)ERegionType.MAX)
			{
				path = "TableBin/Effect.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/Effect.bytes";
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
		/// The read happens before Clear, so if the read throws, the current rows stay. A parse
		/// failure after Clear leaves only the rows before the bad line. Either failure is logged,
		/// not rethrown.
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/Effect.csv";
				string text = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(text);
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("表Effect数据有误! ({0})", ex.Message));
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
		/// Throws KeyNotFoundException for an unknown ID, so call Contains first when the ID may be
		/// absent. The getters below share this.
		/// </summary>
		public static Effect Get(uint ID)
		{
			return datas[ID];
		}

		public static string GetEffectName(uint ID)
		{
			return Get(ID).EffectName;
		}
		public static bool GetIsSize(uint ID)
		{
			return Get(ID).IsSize;
		}
		public static byte GetType(uint ID)
		{
			return Get(ID).Type;
		}
		public static uint GetSound(uint ID)
		{
			return Get(ID).Sound;
		}
		public static bool GetSoundToEffect(uint ID)
		{
			return Get(ID).SoundToEffect;
		}
		public static uint GetDelay(uint ID)
		{
			return Get(ID).Delay;
		}
		public static uint GetTime(uint ID)
		{
			return Get(ID).Time;
		}
		private static Dictionary<string, Effect> soundDatas;
		/// <summary>
		/// Builds a name-to-row index on first use and reuses it afterwards. Here a repeated
		/// EffectName makes the build throw, while ExitsByEffectName keeps the first row per name.
		/// Whichever of the two methods builds the index first decides whether duplicate names are
		/// tolerated.
		/// </summary>
		public static Effect GetByEffectName(string effectName)
		{
			if (soundDatas == null)
			{
				soundDatas = new Dictionary<string, Effect>();
				foreach (var item in datas)
				{
					soundDatas.Add(item.Value.EffectName, item.Value);
				}
			}
			return soundDatas[effectName];
		}
		public static uint GetSoundByEffectName(string effectName)
		{
			return GetByEffectName(effectName).Sound;
		}
		public static bool ExitsByEffectName(string effectName)
		{
			if (soundDatas == null)
			{
				soundDatas = new Dictionary<string, Effect>();
				foreach (var item in datas)
				{
					if (!soundDatas.ContainsKey(item.Value.EffectName))
					{
						soundDatas.Add(item.Value.EffectName, item.Value);
					}	
				}
			}
			return soundDatas.ContainsKey(effectName);
		}
		/// <summary>
		/// Converts milliseconds to seconds; for example, Time 1500 gives 1.5f, and GetEffectDelay
		/// below does the same for Delay.
		/// </summary>
		public static float GetEffectTime(uint id)
		{
			Effect e = Table.Effect.Get(id);
			if (e != null)
			{
				return (float)(e.Time * 0.001f);
			}
			return 0.0f;
		}
		public static float GetEffectDelay(uint id)
		{
			Effect e = Table.Effect.Get(id);
			if (e != null)
			{
				return (float)(e.Delay * 0.001f);
			}
			return 0.0f;
		}
	}
}
