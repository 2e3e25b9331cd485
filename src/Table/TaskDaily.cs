/*
 * Loads the TaskDaily table, keyed by a uint ID, into the static dictionary _datas and serves
 * per-field lookups from it. Reading datas runs the binary load once while loaded is false. The
 * text and streaming loaders parse a tab-separated file with two header lines, and UnLoad clears
 * the rows and resets loaded. Each row has twelve columns: the ID, two text cells taken as-is,
 * three uint values and six ushort values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
	public class TaskDaily
	{
		public uint ID;
		public string Name;
		public string Des;
		public uint Gold;
		public uint Coin;
		public uint Gexp;
		public ushort TankCountry;
		public ushort TankType;
		public ushort TankLevelMin;
		public ushort TankLevelMax;
		public ushort Ctype;
		public ushort Cvalue;
		/// <summary>
		/// Neither loader nor the constructor sets state or completed, so each row starts with both
		/// at 0.
		/// </summary>
		public int state;
		public int completed;
		public TaskDaily()
		{
		}
		public TaskDaily(uint ID, string Name, string Des, uint Gold, uint Coin, uint Gexp, ushort TankCountry, ushort TankType, ushort TankLevelMin, ushort TankLevelMax, ushort Ctype, ushort Cvalue)
		{
			this.ID = ID;
			this.Name = Name;
			this.Des = Des;
			this.Gold = Gold;
			this.Coin = Coin;
			this.Gexp = Gexp;
			this.TankCountry = TankCountry;
			this.TankType = TankType;
			this.TankLevelMin = TankLevelMin;
			this.TankLevelMax = TankLevelMax;
			this.Ctype = Ctype;
			this.Cvalue = Cvalue;
		}
		/// <summary>
		/// Each text row must split into exactly twelve cells, columns 0 through 11.
		/// </summary>
		private static int memberCount = 12;
		public static Dictionary<uint, TaskDaily> _datas = new Dictionary<uint, TaskDaily>();
		public static bool loaded = false;
		public static Dictionary<uint, TaskDaily> datas
		{
			get
			{
				if (!TaskDaily.loaded)
				{
					TaskDaily.LoadBinFromResources();
				}
				return TaskDaily._datas;
			}
			set
			{
				TaskDaily._datas = value;
			}
		}
		/// <summary>
		/// After skipping an Int32-prefixed block of bytes, this reads an Int32 row count and then,
		/// for each row, ID, Name and Des, three uint values and six ushort values, in that order.
		/// Strings are length-prefixed as BinaryReader.ReadString expects. Nothing is cleared here,
		/// so an ID already in _datas throws.
		/// </summary>
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream memoryStream = new MemoryStream(bytes);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			int num = binaryReader.ReadInt32();
			for (int i = 0; i < num; i++)
			{
				binaryReader.ReadByte();
			}
			int num2 = binaryReader.ReadInt32();
			for (int j = 0; j < num2; j++)
			{
				TaskDaily taskDaily = new TaskDaily();
				taskDaily.ID = binaryReader.ReadUInt32();
				taskDaily.Name = binaryReader.ReadString();
				taskDaily.Des = binaryReader.ReadString();
				taskDaily.Gold = binaryReader.ReadUInt32();
				taskDaily.Coin = binaryReader.ReadUInt32();
				taskDaily.Gexp = binaryReader.ReadUInt32();
				taskDaily.TankCountry = binaryReader.ReadUInt16();
				taskDaily.TankType = binaryReader.ReadUInt16();
				taskDaily.TankLevelMin = binaryReader.ReadUInt16();
				taskDaily.TankLevelMax = binaryReader.ReadUInt16();
				taskDaily.Ctype = binaryReader.ReadUInt16();
				taskDaily.Cvalue = binaryReader.ReadUInt16();
				if (TaskDaily._datas.ContainsKey(taskDaily.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + taskDaily.ID);
				}
				TaskDaily._datas.Add(taskDaily.ID, taskDaily);
			}
			binaryReader.Close();
			memoryStream.Close();
		}
		/// <summary>
		/// Skips the first two lines, strips carriage returns and ignores blank lines. Name and Des
		/// are stored unparsed. Every other cell must parse, or an ArgumentException names the
		/// zero-based line index and the column.
		/// </summary>
		public static void LoadFromString(string data)
		{
			// This is set before parsing, so an exception midway leaves a partial table that datas
			// will not reload.
			TaskDaily.loaded = true;
			string text = data;
			string[] array = text.Split(new char[]
			{
				'\n'
			});
			for (int i = 2; i < array.Length; i++)
			{
				string text2 = array[i];
				text2 = text2.Replace("\r", string.Empty);
				if (!string.IsNullOrEmpty(text2))
				{
					string[] array2 = text2.Split(new char[]
					{
						'\t'
					});
					if (array2.Length != TaskDaily.memberCount)
					{
						Debug.LogError("TaskDaily严重错误，表头和表数据长度不一样");
						throw new ArgumentException("TaskDaily严重错误，表头和表数据长度不一样");
					}
					TaskDaily taskDaily = new TaskDaily();
					if (!uint.TryParse(array2[0], out taskDaily.ID))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[0],
							" to uint 第",
							i,
							"行,第0列"
						}));
					}
					// A text cell cannot contain a tab or a newline, because those characters
					// split cells and rows before this point.
					taskDaily.Name = array2[1];
					taskDaily.Des = array2[2];
					if (!uint.TryParse(array2[3], out taskDaily.Gold))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[3],
							" to uint 第",
							i,
							"行,第3列"
						}));
					}
					if (!uint.TryParse(array2[4], out taskDaily.Coin))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[4],
							" to uint 第",
							i,
							"行,第4列"
						}));
					}
					if (!uint.TryParse(array2[5], out taskDaily.Gexp))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[5],
							" to uint 第",
							i,
							"行,第5列"
						}));
					}
					if (!ushort.TryParse(array2[6], out taskDaily.TankCountry))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[6],
							" to ushort 第",
							i,
							"行,第6列"
						}));
					}
					if (!ushort.TryParse(array2[7], out taskDaily.TankType))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[7],
							" to ushort 第",
							i,
							"行,第7列"
						}));
					}
					if (!ushort.TryParse(array2[8], out taskDaily.TankLevelMin))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[8],
							" to ushort 第",
							i,
							"行,第8列"
						}));
					}
					if (!ushort.TryParse(array2[9], out taskDaily.TankLevelMax))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[9],
							" to ushort 第",
							i,
							"行,第9列"
						}));
					}
					if (!ushort.TryParse(array2[10], out taskDaily.Ctype))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[10],
							" to ushort 第",
							i,
							"行,第10列"
						}));
					}
					if (!ushort.TryParse(array2[11], out taskDaily.Cvalue))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[11],
							" to ushort 第",
							i,
							"行,第11列"
						}));
					}
					// Duplicates throw rather than overwrite, so the first row with an ID wins.
					if (TaskDaily._datas.ContainsKey(taskDaily.ID))
					{
						throw new ArgumentException("数据有误,主键重复:" + taskDaily.ID);
					}
					TaskDaily._datas.Add(taskDaily.ID, taskDaily);
				}
			}
		}
		/// <summary>
		/// Text reload. It sets loaded through LoadFromString, so a first read of datas afterwards
		/// keeps this data instead of the binary table.
		/// </summary>
		public static void LoadFromResources()
		{
			// A missing or empty asset returns with the table cleared and loaded unchanged.
			TaskDaily.Clear();
			string path = string.Empty;
			TextAsset textAsset = null;
			// Region 6 uses the shared folder; for example, region 2 reads
			// Localization/Table_2/TaskDaily.csv.
			if (SysEnv.region == 6)
			{
				path = "Table/TaskDaily.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/TaskDaily.csv";
			}
			textAsset = (ResManager.Load2(path) as TextAsset);
			if (textAsset == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			string text = textAsset.text;
			if (string.IsNullOrEmpty(text))
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			TaskDaily.LoadFromString(text);
		}
		public static void LoadBinFromResources()
		{
			TaskDaily.Clear();
			// This is set before the lookup, so a missing asset leaves an empty table with no
			// retry until UnLoad.
			TaskDaily.loaded = true;
			string path = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == 6)
			{
				path = "TableBin/TaskDaily.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/TaskDaily.bytes";
			}
			textAsset = (ResManager.Load2(path) as TextAsset);
			if (textAsset == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			byte[] bytes = textAsset.bytes;
			if (bytes == null || bytes.Length == 0)
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			TaskDaily.LoadFromBinanry(bytes);
		}
		public static void LoadFromStreaming()
		{
			try
			{
				// This path does not depend on SysEnv.region. The file is read before Clear, so a
				// read failure keeps the existing rows. Any exception is logged and swallowed.
				string path = "Table/TaskDaily.csv";
				string data = FileUtils.ReadStringFromStreaming(path);
				TaskDaily.Clear();
				TaskDaily.LoadFromString(data);
			}
			catch (Exception ex)
			{
				Debug.LogError(string.Format("表TaskDaily数据有误! ({0})", ex.Message));
			}
		}
		public static void UnLoad()
		{
			// Resetting loaded makes the next datas read load the binary asset again.
			TaskDaily.Clear();
			TaskDaily.loaded = false;
		}
		public static void Clear()
		{
			// Skips a null dictionary, which the datas setter can assign, as well as an empty one.
			if (TaskDaily._datas != null && TaskDaily._datas.Count != 0)
			{
				TaskDaily._datas.Clear();
			}
		}
		public static bool Contains(uint ID)
		{
			return TaskDaily.datas.ContainsKey(ID);
		}
		public static TaskDaily Get(uint ID)
		{
			// Throws KeyNotFoundException for an unknown ID, and so does every Get* helper below.
			return TaskDaily.datas[ID];
		}
		public static string GetName(uint ID)
		{
			return TaskDaily.Get(ID).Name;
		}
		public static string GetDes(uint ID)
		{
			return TaskDaily.Get(ID).Des;
		}
		public static uint GetGold(uint ID)
		{
			return TaskDaily.Get(ID).Gold;
		}
		public static uint GetCoin(uint ID)
		{
			return TaskDaily.Get(ID).Coin;
		}
		public static uint GetGexp(uint ID)
		{
			return TaskDaily.Get(ID).Gexp;
		}
		public static ushort GetTankCountry(uint ID)
		{
			return TaskDaily.Get(ID).TankCountry;
		}
		public static ushort GetTankType(uint ID)
		{
			return TaskDaily.Get(ID).TankType;
		}
		public static ushort GetTankLevelMin(uint ID)
		{
			return TaskDaily.Get(ID).TankLevelMin;
		}
		public static ushort GetTankLevelMax(uint ID)
		{
			return TaskDaily.Get(ID).TankLevelMax;
		}
		public static ushort GetCtype(uint ID)
		{
			return TaskDaily.Get(ID).Ctype;
		}
		public static ushort GetCvalue(uint ID)
		{
			return TaskDaily.Get(ID).Cvalue;
		}
	}
}
