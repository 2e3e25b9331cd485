/*
 * Loads the Vip table, rows of four uint columns keyed by ID, into the static dictionary _datas
 * and answers lookups by ID. Reading datas runs the binary load once while loaded is false. The
 * text loaders skip two header lines and need exactly four tab-separated cells per row. UnLoad
 * clears the rows and resets loaded, so the next read loads the binary asset again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
	public class Vip
	{
		public uint ID;
		public uint Day;
		public uint Price;
		public uint OriginalPrice;
		public Vip()
		{
		}
		public Vip(uint ID, uint Day, uint Price, uint OriginalPrice)
		{
			this.ID = ID;
			this.Day = Day;
			this.Price = Price;
			this.OriginalPrice = OriginalPrice;
		}
		/// <summary>
		/// Each text row must have exactly this many tab-separated cells.
		/// </summary>
		private static int memberCount = 4;
		public static Dictionary<uint, Vip> _datas = new Dictionary<uint, Vip>();
		public static bool loaded = false;
		public static Dictionary<uint, Vip> datas
		{
			get
			{
				if (!Vip.loaded)
				{
					Vip.LoadBinFromResources();
				}
				return Vip._datas;
			}
			set
			{
				Vip._datas = value;
			}
		}
		/// <summary>
		/// Skips an Int32-prefixed block of bytes, reads an Int32 row count, then reads each row as
		/// four little-endian uint values: ID, Day, Price, OriginalPrice. It does not clear _datas,
		/// so a repeated ID throws.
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
				Vip vip = new Vip();
				vip.ID = binaryReader.ReadUInt32();
				vip.Day = binaryReader.ReadUInt32();
				vip.Price = binaryReader.ReadUInt32();
				vip.OriginalPrice = binaryReader.ReadUInt32();
				if (Vip._datas.ContainsKey(vip.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + vip.ID);
				}
				Vip._datas.Add(vip.ID, vip);
			}
			binaryReader.Close();
			memoryStream.Close();
		}
		public static void LoadFromString(string data)
		{
			// This is set before parsing, so a failed parse leaves a partial table that datas will
			// not reload.
			Vip.loaded = true;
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
					if (array2.Length != Vip.memberCount)
					{
						Debug.LogError("Vip严重错误，表头和表数据长度不一样");
						throw new ArgumentException("Vip严重错误，表头和表数据长度不一样");
					}
					Vip vip = new Vip();
					if (!uint.TryParse(array2[0], out vip.ID))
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
					if (!uint.TryParse(array2[1], out vip.Day))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[1],
							" to uint 第",
							i,
							"行,第1列"
						}));
					}
					if (!uint.TryParse(array2[2], out vip.Price))
					{
						throw new ArgumentException(string.Concat(new object[]
						{
							"数据有误:",
							array2[2],
							" to uint 第",
							i,
							"行,第2列"
						}));
					}
					if (!uint.TryParse(array2[3], out vip.OriginalPrice))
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
					// A duplicate ID throws, keeping the first row.
					if (Vip._datas.ContainsKey(vip.ID))
					{
						throw new ArgumentException("数据有误,主键重复:" + vip.ID);
					}
					Vip._datas.Add(vip.ID, vip);
				}
			}
		}
		/// <summary>
		/// Sets loaded through LoadFromString, so the lazy binary load does not replace this data
		/// on the next read of datas.
		/// </summary>
		public static void LoadFromResources()
		{
			// A missing or empty asset returns with the table cleared and loaded unchanged.
			Vip.Clear();
			string path = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == 6)
			{
				path = "Table/Vip.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/Vip.csv";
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
			Vip.LoadFromString(text);
		}
		public static void LoadBinFromResources()
		{
			Vip.Clear();
			// This is set before the asset lookup, so a missing asset leaves the table empty until
			// UnLoad.
			Vip.loaded = true;
			string path = string.Empty;
			TextAsset textAsset = null;
			if (SysEnv.region == 6)
			{
				path = "TableBin/Vip.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/Vip.bytes";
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
			Vip.LoadFromBinanry(bytes);
		}
		public static void LoadFromStreaming()
		{
			try
			{
				// This path does not depend on SysEnv.region. The read happens before Clear, and
				// exceptions are logged and not rethrown.
				string path = "Table/Vip.csv";
				string data = FileUtils.ReadStringFromStreaming(path);
				Vip.Clear();
				Vip.LoadFromString(data);
			}
			catch (Exception ex)
			{
				Debug.LogError(string.Format("表Vip数据有误! ({0})", ex.Message));
			}
		}
		public static void UnLoad()
		{
			Vip.Clear();
			Vip.loaded = false;
		}
		public static void Clear()
		{
			// Does nothing for a null dictionary, which the datas setter allows, or an empty one.
			if (Vip._datas != null && Vip._datas.Count != 0)
			{
				Vip._datas.Clear();
			}
		}
		public static bool Contains(uint ID)
		{
			return Vip.datas.ContainsKey(ID);
		}
		public static Vip Get(uint ID)
		{
			// Throws KeyNotFoundException for an unknown ID, and GetDay, GetPrice and
			// GetOriginalPrice inherit this.
			return Vip.datas[ID];
		}
		public static uint GetDay(uint ID)
		{
			return Vip.Get(ID).Day;
		}
		public static uint GetPrice(uint ID)
		{
			return Vip.Get(ID).Price;
		}
		public static uint GetOriginalPrice(uint ID)
		{
			return Vip.Get(ID).OriginalPrice;
		}
	}
}
