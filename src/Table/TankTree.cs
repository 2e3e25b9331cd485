/*
 * Holds a table of TankTree rows keyed by a ushort ID, loaded from a binary asset or from a
 * tab-separated text asset into the shared static dictionary _datas. Reading datas runs the binary
 * load the first time while loaded is false, so Contains, Get, the per-field getters and every
 * scan below can trigger that load. The parsers append to _datas without clearing it, so the three
 * resource and streaming entry points call Clear first. Instance helpers read TreeID as a grid
 * position "x-y", and static queries scan all rows to find successors, the row for a tank, or the
 * largest coordinate for a NationID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
	public class TankTree
	{
		public ushort ID;
		public ushort NationID;
		/// <summary>
		/// The first part before '-' feeds GetPositionX and the second feeds GetPositionY; both
		/// throw if the text is not two integers joined by '-'.
		/// </summary>
		public string TreeID;
		public uint TankID;
		/// <summary>
		/// GetNextTank compares this against a tank ID, not against a row ID.
		/// </summary>
		public uint FrontTankID;
		public ushort FrontTankSubID;
		public uint ExpCost;
		public uint CoinCost;
		public uint GoldCost;
		public uint PilotExp;
		public TankTree()
		{
		}
		public TankTree(ushort ID, ushort NationID, string TreeID, uint TankID, uint FrontTankID, ushort FrontTankSubID, uint ExpCost, uint CoinCost, uint GoldCost, uint PilotExp)
		{
			this.ID = ID;
			this.NationID = NationID;
			this.TreeID = TreeID;
			this.TankID = TankID;
			this.FrontTankID = FrontTankID;
			this.FrontTankSubID = FrontTankSubID;
			this.ExpCost = ExpCost;
			this.CoinCost = CoinCost;
			this.GoldCost = GoldCost;
			this.PilotExp = PilotExp;
		}
		/// <summary>
		/// Each text row must split into exactly this many tab-separated cells, matching the ten
		/// fields that LoadFromString fills.
		/// </summary>
		private static int memberCount = 10;
		public static Dictionary<ushort, TankTree> _datas = new Dictionary<ushort, TankTree>();
		/// <summary>
		/// LoadBinFromResources and LoadFromString set this as soon as they begin, before any asset
		/// check or parsing. Only UnLoad sets it back to false.
		/// </summary>
		public static bool loaded = false;
		public static Dictionary<ushort, TankTree> datas
		{
			get
			{
				// The binary load sets loaded itself, so this branch runs once until UnLoad.
				if (!TankTree.loaded)
				{
					TankTree.LoadBinFromResources();
				}
				return TankTree._datas;
			}
			// loaded is not changed here. If loaded is still false, the next read runs the binary
			// load, which clears the assigned dictionary and refills it.
			set
			{
				TankTree._datas = value;
			}
		}
		/// <summary>
		/// Layout: an Int32 length followed by that many bytes, all skipped; then an Int32 row
		/// count; then each row's fields in declaration order. Integers are little-endian and
		/// strings are length-prefixed, as BinaryReader reads them. Nothing is cleared and loaded
		/// is not set here. A duplicate ID throws after the earlier rows were already added. A
		/// short buffer throws EndOfStreamException.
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
				TankTree tankTree = new TankTree();
				tankTree.ID = binaryReader.ReadUInt16();
				tankTree.NationID = binaryReader.ReadUInt16();
				tankTree.TreeID = binaryReader.ReadString();
				tankTree.TankID = binaryReader.ReadUInt32();
				tankTree.FrontTankID = binaryReader.ReadUInt32();
				tankTree.FrontTankSubID = binaryReader.ReadUInt16();
				tankTree.ExpCost = binaryReader.ReadUInt32();
				tankTree.CoinCost = binaryReader.ReadUInt32();
				tankTree.GoldCost = binaryReader.ReadUInt32();
				tankTree.PilotExp = binaryReader.ReadUInt32();
				if (TankTree._datas.ContainsKey(tankTree.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + tankTree.ID);
				}
				TankTree._datas.Add(tankTree.ID, tankTree);
			}
			binaryReader.Close();
			memoryStream.Close();
		}
		public static void LoadFromString(string data)
		{
			// This is set before parsing, so a parse error leaves loaded true with only the rows
			// before the bad line in _datas.
			TankTree.loaded = true;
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
					if (array2.Length != TankTree.memberCount)
					{
						Debug.LogError("TankTree严重错误，表头和表数据长度不一样");
						throw new ArgumentException("TankTree严重错误，表头和表数据长度不一样");
					}
					TankTree tankTree = new TankTree();
					if (!ushort.TryParse(array2[0], out tankTree.ID))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[0],
							" to ushort 第",
							i,
							"行,第0列"
						}));
					}
					if (!ushort.TryParse(array2[1], out tankTree.NationID))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[1],
							" to ushort 第",
							i,
							"行,第1列"
						}));
					}
					// TreeID is stored as-is and not checked here; a malformed value fails only
					// later, in GetPositionX or GetPositionY.
					tankTree.TreeID = array2[2];
					if (!uint.TryParse(array2[3], out tankTree.TankID))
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
					if (!uint.TryParse(array2[4], out tankTree.FrontTankID))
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
					if (!ushort.TryParse(array2[5], out tankTree.FrontTankSubID))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[5],
							" to ushort 第",
							i,
							"行,第5列"
						}));
					}
					if (!uint.TryParse(array2[6], out tankTree.ExpCost))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[6],
							" to uint 第",
							i,
							"行,第6列"
						}));
					}
					if (!uint.TryParse(array2[7], out tankTree.CoinCost))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[7],
							" to uint 第",
							i,
							"行,第7列"
						}));
					}
					if (!uint.TryParse(array2[8], out tankTree.GoldCost))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[8],
							" to uint 第",
							i,
							"行,第8列"
						}));
					}
					if (!uint.TryParse(array2[9], out tankTree.PilotExp))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[9],
							" to uint 第",
							i,
							"行,第9列"
						}));
					}
					// A duplicate ID throws instead of overwriting, so the first row with that ID
					// is kept.
					if (TankTree._datas.ContainsKey(tankTree.ID))
					{
						throw new ArgumentException("数据有误,主键重复:" + tankTree.ID);
					}
					TankTree._datas.Add(tankTree.ID, tankTree);
				}
			}
		}
		/// <summary>
		/// Reloads from text. Like LoadBinFromResources, this sets loaded, so a later read of
		/// datas keeps this data instead of triggering the binary load.
		/// </summary>
		public static void LoadFromResources()
		{
			// If the asset is missing or empty, the method returns with the table cleared and
			// loaded unchanged. If loaded was false, the next datas read then runs the binary
			// load.
			TankTree.Clear();
			string path = string.Empty;
			TextAsset textAsset = null;
			// Region 6 reads the shared Table folder; any other region reads its own copy. For
			// example, region 3 gives Localization/Table_3/TankTree.csv.
			if (SysEnv.region == 6)
			{
				path = "Table/TankTree.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/TankTree.csv";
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
			TankTree.LoadFromString(text);
		}
		public static void LoadBinFromResources()
		{
			TankTree.Clear();
			// This is set before the asset lookup, so a missing or empty asset leaves an empty
			// table that datas will not retry until UnLoad.
			TankTree.loaded = true;
			string path = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == 6)
			{
				path = "TableBin/TankTree.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/TankTree.bytes";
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
			TankTree.LoadFromBinanry(bytes);
		}
		public static void LoadFromStreaming()
		{
			try
			{
				// This path does not depend on SysEnv.region.
				string path = "Table/TankTree.csv";
				string data = FileUtils.ReadStringFromStreaming(path);
				// The file is read before Clear, so a read failure keeps the current rows.
				// Exceptions from the read or the parse are logged and not rethrown.
				TankTree.Clear();
				TankTree.LoadFromString(data);
			}
			catch (Exception ex)
			{
				Debug.LogError(string.Format("表TankTree数据有误! ({0})", ex.Message));
			}
		}
		/// <summary>
		/// After this, the next read of datas reloads the binary asset.
		/// </summary>
		public static void UnLoad()
		{
			TankTree.Clear();
			TankTree.loaded = false;
		}
		public static void Clear()
		{
			// Does nothing when the dictionary is null (possible through the datas setter) or
			// already empty.
			if (TankTree._datas != null && TankTree._datas.Count != 0)
			{
				TankTree._datas.Clear();
			}
		}
		public static bool Contains(ushort ID)
		{
			return TankTree.datas.ContainsKey(ID);
		}
		public static TankTree Get(ushort ID)
		{
			// The Dictionary indexer throws KeyNotFoundException for an unknown ID, and every Get*
			// helper below inherits this; check with Contains first.
			return TankTree.datas[ID];
		}
		public static ushort GetNationID(ushort ID)
		{
			return TankTree.Get(ID).NationID;
		}
		public static string GetTreeID(ushort ID)
		{
			return TankTree.Get(ID).TreeID;
		}
		public static uint GetTankID(ushort ID)
		{
			return TankTree.Get(ID).TankID;
		}
		public static uint GetFrontTankID(ushort ID)
		{
			return TankTree.Get(ID).FrontTankID;
		}
		public static ushort GetFrontTankSubID(ushort ID)
		{
			return TankTree.Get(ID).FrontTankSubID;
		}
		public static uint GetExpCost(ushort ID)
		{
			return TankTree.Get(ID).ExpCost;
		}
		public static uint GetCoinCost(ushort ID)
		{
			return TankTree.Get(ID).CoinCost;
		}
		public static uint GetGoldCost(ushort ID)
		{
			return TankTree.Get(ID).GoldCost;
		}
		public static uint GetPilotExp(ushort ID)
		{
			return TankTree.Get(ID).PilotExp;
		}
		public static int GetMaxPositionX(int type)
		{
			// Starts at 0 and keeps the largest X among rows whose NationID equals type. A nation
			// with no rows therefore returns 0, the same as one whose largest X is 0.
			int num = 0;
			using (Dictionary<ushort, TankTree>.Enumerator enumerator = TankTree.datas.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<ushort, TankTree> current = enumerator.Current;
					if ((int)current.Value.NationID == type)
					{
						int positionX = current.Value.GetPositionX();
						if (num < positionX)
						{
							num = positionX;
						}
					}
				}
			}
			return num;
		}
		public static int GetMaxPositionY(int type)
		{
			// Same scan as GetMaxPositionX, using the second part of TreeID.
			int num = 0;
			using (Dictionary<ushort, TankTree>.Enumerator enumerator = TankTree.datas.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<ushort, TankTree> current = enumerator.Current;
					if ((int)current.Value.NationID == type)
					{
						int positionY = current.Value.GetPositionY();
						if (num < positionY)
						{
							num = positionY;
						}
					}
				}
			}
			return num;
		}
		public int GetTankLevel()
		{
			// Returns the Level of the matching Tank row, or 0 when Tank.Get returns null.
			Tank tank = Tank.Get(this.TankID);
			if (tank != null)
			{
				return (int)tank.Level;
			}
			return 0;
		}
		public int GetPositionX()
		{
			// For example, TreeID "3-5" splits into {"3","5"}, giving X 2 and Y 4, because the
			// one-based text becomes zero-based. int.Parse throws on a non-numeric part.
			string[] array = this.TreeID.Split(new char[]
			{
				'-'
			});
			return int.Parse(array[0]) - 1;
		}
		public int GetPositionY()
		{
			// TreeID must contain '-'; without one, array[1] throws IndexOutOfRangeException.
			string[] array = this.TreeID.Split(new char[]
			{
				'-'
			});
			return int.Parse(array[1]) - 1;
		}
		public string GetUnLockTankModelID()
		{
			return this.TankID.ToString();
		}
		/// <summary>
		/// Collects the row IDs, not the tank IDs, of every row whose FrontTankID equals tankID, in
		/// dictionary enumeration order. Returns an empty array when nothing matches.
		/// </summary>
		public static ushort[] GetNextTank(uint tankID)
		{
			List<ushort> list = new List<ushort>();
			using (Dictionary<ushort, TankTree>.ValueCollection.Enumerator enumerator = TankTree.datas.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TankTree current = enumerator.Current;
					if (current.FrontTankID == tankID)
					{
						list.Add(current.ID);
					}
				}
			}
			return list.ToArray();
		}
		/// <summary>
		/// Linear scan that returns the first row whose TankID matches, or null. If several rows
		/// share a TankID, enumeration order decides which one is returned.
		/// </summary>
		public static TankTree FindTreeByTank(uint tankID)
		{
			using (Dictionary<ushort, TankTree>.ValueCollection.Enumerator enumerator = TankTree.datas.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TankTree current = enumerator.Current;
					if (current.TankID == tankID)
					{
						return current;
					}
				}
			}
			return null;
		}
	}
}
