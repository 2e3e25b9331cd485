/*
 * Loads a table of six uint columns keyed by ID into one static dictionary and answers lookups
 * from it. Reading datas while loaded is false pulls in the region's binary asset;
 * LoadFromResources and LoadFromStreaming parse tab-separated text instead. The two parsers append
 * without clearing and throw ArgumentException on a repeated ID, so the resource and streaming
 * loaders clear first. UnLoad resets the table, so the next lookup reloads the binary.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Table
{
	public class ActiveContainer
	{
		public uint ID;
		public uint Type;
		public uint Gold;
		public uint Coin;
		public uint TankID;
		public uint TankCoin;

		public ActiveContainer ()
		{}

        public ActiveContainer(uint ID, uint Type, uint Gold, uint Coin, uint TankID, uint TankCoin)
		{
			this.ID = ID;
			this.Type = Type;
			this.Gold = Gold;
			this.Coin = Coin;
			this.TankID = TankID;
			this.TankCoin = TankCoin;
		}
		
		/// <summary>
		/// Number of columns each text row must split into, one per field.
		/// </summary>
		private static int memberCount = 6;//表的成员数量

		public static Dictionary<uint,ActiveContainer> _datas = new Dictionary<uint,ActiveContainer>();
		#region
		public static bool loaded = false;
		public static Dictionary<uint,ActiveContainer> datas
		{
			// The binary table is the default source; text loaders also set loaded, so a later
			// datas read keeps their rows instead of reloading the binary.
			get 
			{
				if (!loaded)
					LoadBinFromResources();
				return _datas;
			}
			// Assigning does not change loaded; while it is false, the next read clears the
			// assigned dictionary and fills it from the binary asset.
			set
			{
				_datas = value;
			}
		}
		
        /// <summary>
        /// Little-endian layout: an Int32 header length, that many skipped bytes, an Int32 row
        /// count, then six UInt32 values per row in field order. A 3-byte header and 2 rows take 4
        /// + 3 + 4 + 48 = 59 bytes.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            Stream memoryStream = new MemoryStream(bytes);
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            int num1 = binaryReader.ReadInt32();
            for (int i = 0; i < num1; i++)
                binaryReader.ReadByte();
            int num2 = binaryReader.ReadInt32();
            for (int j = 0; j < num2; j++)
            {
                ActiveContainer temp = new ActiveContainer();
                temp.ID = binaryReader.ReadUInt32();
                temp.Type = binaryReader.ReadUInt32();
                temp.Gold = binaryReader.ReadUInt32();
                temp.Coin = binaryReader.ReadUInt32();
                temp.TankID = binaryReader.ReadUInt32();
                temp.TankCoin = binaryReader.ReadUInt32();
                if (_datas.ContainsKey(temp.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + temp.ID);
                }
                _datas.Add(temp.ID, temp);
            }
            binaryReader.Close();
            memoryStream.Close();
        }

		/// <summary>
		/// The first two lines are headers; loaded is set before parsing, so a failed parse still
		/// keeps the getter from loading the binary.
		/// </summary>
		public static void LoadFromString(string data)
		{
			loaded = true;
			string[] lineArray = data.Split('\n');
			// n is zero-based and is the row number in the error messages, so the file's third
			// line reports as 2.
			for (int n = 2; n < lineArray.Length; ++n)
			{
				string line = lineArray[n];
				// Removing \r lets CRLF text parse; blank lines, such as one after a final
				// newline, are skipped.
				line = line.Replace("\r",string.Empty);
				if (string.IsNullOrEmpty(line))
					continue;
				string[] column = line.Split('\t');
				if (column.Length != memberCount)
				{
					UnityEngine.Debug.LogError("ActiveContainer严重错误，表头和表数据长度不一样");
					throw new ArgumentException("ActiveContainer严重错误，表头和表数据长度不一样");
				}
				ActiveContainer temp = new ActiveContainer();
				// A blank, negative or non-numeric cell fails TryParse and throws; rows added
				// before it stay in _datas.
				if (!uint.TryParse(column[0], out temp.ID))
				{
					throw new ArgumentException("数据有误:" + column[0] + " to uint 第" + n + "行,第0列");
				}
				if (!uint.TryParse(column[1], out temp.Type))
				{
					throw new ArgumentException("数据有误:" + column[1] + " to uint 第" + n + "行,第1列");
				}
				if (!uint.TryParse(column[2], out temp.Gold))
				{
					throw new ArgumentException("数据有误:" + column[2] + " to uint 第" + n + "行,第2列");
				}
				if (!uint.TryParse(column[3], out temp.Coin))
				{
					throw new ArgumentException("数据有误:" + column[3] + " to uint 第" + n + "行,第3列");
				}
				if (!uint.TryParse(column[4], out temp.TankID))
				{
					throw new ArgumentException("数据有误:" + column[4] + " to uint 第" + n + "行,第4列");
				}
				if (!uint.TryParse(column[5], out temp.TankCoin))
				{
					throw new ArgumentException("数据有误:" + column[5] + " to uint 第" + n + "行,第5列");
				}
				if (_datas.ContainsKey(temp.ID))
				{
					throw new ArgumentException("数据有误,主键重复:" + temp.ID);
				}
				_datas.Add(temp.ID,temp);
			}
		}
		
		public static void LoadFromResources ()
		{
			Clear();
			string path = string.Empty;
            // Region 6 uses the root Table folder; region 3, for example, reads
            // Localization/Table_3/ActiveContainer.csv.
            if (SysEnv.region == 6)
            {
                path = "Table/ActiveContainer.csv"; 
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/ActiveContainer.csv"; 
            }
			
			UnityEngine.TextAsset ta = ResManager.Load2(path) as UnityEngine.TextAsset;
			// Missing or empty text only logs and returns, leaving the table empty and loaded as
			// it was.
			if (ta == null)
			{
				UnityEngine.Debug.LogError(path + " 不存在！！！！");
				return ;
			}
			string data = ta.text;
			if (string.IsNullOrEmpty(data))
			{
				UnityEngine.Debug.LogError(path+" 没有内容");
				return ;
			}	
			LoadFromString(data);
		}

        public static void LoadBinFromResources()
        {
            Clear();
            // Set before the lookup, so the getter does not call back here on each read even when
            // the asset is missing.
            loaded = true;
            string path = string.Empty;
            if (SysEnv.region == 6)
            {
                path = "TableBin/ActiveContainer.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/ActiveContainer.bytes";
            }

            UnityEngine.TextAsset ta = ResManager.Load2(path) as UnityEngine.TextAsset;
            if (ta == null)
            {
                UnityEngine.Debug.LogError(path + " 不存在！！！！");
                return;
            }
            byte[] datas = ta.bytes;
            if (datas == null || datas.Length == 0)
            {
                UnityEngine.Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromBinanry(datas);
        }
		
		public static void LoadFromStreaming ()
		{
			// The file is read before Clear, so a read failure keeps the old rows; any exception
			// is logged, not rethrown.
			try 
			{
				// Fixed path; SysEnv.region is not used here.
				string path = "Table/ActiveContainer.csv";
				string data= FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(data);
			}
			catch(Exception ex)
			{
				UnityEngine.Debug.LogError(string.Format("表ActiveContainer数据有误! ({0})", ex.Message));
			}
		}
		
		public static void UnLoad ()
		{
			Clear ();
			loaded = false;
		}
		
		public static void Clear()
		{
			if (_datas == null || _datas.Count == 0)
				return;
			_datas.Clear();
		}
		#endregion
		
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}
		/// <summary>
		/// An unknown ID throws KeyNotFoundException; Contains tests first and, like every
		/// accessor, triggers the lazy load.
		/// </summary>
		public static ActiveContainer Get(uint ID)
		{
			return datas[ID];
		}
		
		public static uint GetType(uint ID)
		{
			return Get(ID).Type;
		}
		
		public static uint GetGold(uint ID)
		{
			return Get(ID).Gold;
		}
		
		public static uint GetCoin(uint ID)
		{
			return Get(ID).Coin;
		}
		
		public static uint GetTankID(uint ID)
		{
			return Get(ID).TankID;
		}
		
		public static uint GetTankCoin(uint ID)
		{
			return Get(ID).TankCoin;
		}
		

	}
}
