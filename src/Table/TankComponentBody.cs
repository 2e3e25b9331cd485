/*
 * Holds TankComponentBody rows, 36 unsigned integers each, in the static dictionary _datas keyed
 * by uint ID. The binary asset is the default source: reading datas while loaded is false calls
 * LoadBinFromResources, which picks a region path and passes the bytes to LoadFromBinanry.
 * LoadFromResources and LoadFromStreaming instead feed tab-separated text to LoadFromString. Both
 * parsers fill fields in the same fixed order, so column k of a text row and the k-th UInt32 of a
 * binary record set the same field. UnLoad clears the table and resets loaded, so the next read
 * loads binary again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    /// <summary>
    /// A plain data row; each instance is created by a parser or the positional constructor and
    /// then read through the static getters or copied with Clone.
    /// </summary>
    public class TankComponentBody
    {
        /// <summary>
        /// Key in _datas and column 0 of a text row; it must be unique within one load.
        /// </summary>
        public     uint ID;
        public     uint Dev;
        public     uint Price;
        public     uint Level;
        public     uint TurretDownAngel;
        public     uint TurretUpAngel;
        public     uint Hp;
        /// <summary>
        /// Armor1 to Armor3 occupy text columns 7 to 9 and are read in that order from binary.
        /// </summary>
        public     uint Armor1;
        public     uint Armor2;
        public     uint Armor3;
        public     uint ForwardSpeed;
        public     uint BackSpeed;
        public     uint ClimbingAngle;
        public     uint StaticHide;
        public     uint StaticFireHide;
        public     uint DynamicHide;
        public     uint DynamicFireHide;
        public     uint Weight;
        /// <summary>
        /// matchMinLevel and matchMaxLevel are columns 18 and 19; neither parser compares them with
        /// each other.
        /// </summary>
        public     uint matchMinLevel;
        public     uint matchMaxLevel;
        /// <summary>
        /// AimSpread1 to AimSpread8 are columns 20 to 27.
        /// </summary>
        public     uint AimSpread1;
        public     uint AimSpread2;
        public     uint AimSpread3;
        public     uint AimSpread4;
        public     uint AimSpread5;
        public     uint AimSpread6;
        public     uint AimSpread7;
        public     uint AimSpread8;
        /// <summary>
        /// ModuleHp1 to ModuleHp8 are the last eight columns, 28 to 35.
        /// </summary>
        public     uint ModuleHp1;
        public     uint ModuleHp2;
        public     uint ModuleHp3;
        public     uint ModuleHp4;
        public     uint ModuleHp5;
        public     uint ModuleHp6;
        public     uint ModuleHp7;
        public     uint ModuleHp8;

        public TankComponentBody()
        {
        }

        /// <summary>
        /// Parameters follow the column order, so a row's 36 values can be passed straight across
        /// in sequence.
        /// </summary>
        public TankComponentBody(uint ID, uint Dev, uint Price, uint Level, uint TurretDownAngel, uint TurretUpAngel, uint Hp, uint Armor1, uint Armor2, uint Armor3, uint ForwardSpeed, uint BackSpeed, uint ClimbingAngle, uint StaticHide, uint StaticFireHide, uint DynamicHide, uint DynamicFireHide, uint Weight, uint matchMinLevel, uint matchMaxLevel, uint AimSpread1, uint AimSpread2, uint AimSpread3, uint AimSpread4, uint AimSpread5, uint AimSpread6, uint AimSpread7, uint AimSpread8, uint ModuleHp1, uint ModuleHp2, uint ModuleHp3, uint ModuleHp4, uint ModuleHp5, uint ModuleHp6, uint ModuleHp7, uint ModuleHp8)
        {
            this.ID = ID;
            this.Dev = Dev;
            this.Price = Price;
            this.Level = Level;
            this.TurretDownAngel = TurretDownAngel;
            this.TurretUpAngel = TurretUpAngel;
            this.Hp = Hp;
            this.Armor1 = Armor1;
            this.Armor2 = Armor2;
            this.Armor3 = Armor3;
            this.ForwardSpeed = ForwardSpeed;
            this.BackSpeed = BackSpeed;
            this.ClimbingAngle = ClimbingAngle;
            this.StaticHide = StaticHide;
            this.StaticFireHide = StaticFireHide;
            this.DynamicHide = DynamicHide;
            this.DynamicFireHide = DynamicFireHide;
            this.Weight = Weight;
            this.matchMinLevel = matchMinLevel;
            this.matchMaxLevel = matchMaxLevel;
            this.AimSpread1 = AimSpread1;
            this.AimSpread2 = AimSpread2;
            this.AimSpread3 = AimSpread3;
            this.AimSpread4 = AimSpread4;
            this.AimSpread5 = AimSpread5;
            this.AimSpread6 = AimSpread6;
            this.AimSpread7 = AimSpread7;
            this.AimSpread8 = AimSpread8;
            this.ModuleHp1 = ModuleHp1;
            this.ModuleHp2 = ModuleHp2;
            this.ModuleHp3 = ModuleHp3;
            this.ModuleHp4 = ModuleHp4;
            this.ModuleHp5 = ModuleHp5;
            this.ModuleHp6 = ModuleHp6;
            this.ModuleHp7 = ModuleHp7;
            this.ModuleHp8 = ModuleHp8;
        }
        
        /// <summary>
        /// Must equal the number of tab-separated fields per text row. It matches the 36 fields, so
        /// a new column needs this count, the field, both parsers and the constructor changed
        /// together.
        /// </summary>
        private static int memberCount = 36;

        /// <summary>
        /// Loaders write here directly, bypassing the lazy getter, so filling the table never
        /// starts another load.
        /// </summary>
        public  static Dictionary<uint,TankComponentBody> _datas = new Dictionary<uint,TankComponentBody>();
        /// <summary>
        /// First access loads the binary table. LoadFromResources and LoadFromStreaming also set
        /// loaded, so the first read of datas after them keeps the table and does not reload it
        /// from binary.
        /// </summary>
        public static Dictionary<uint, TankComponentBody> datas
        {
            get
            {
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return _datas; 
            }
            set { _datas = value; }
        }

        /// <summary>
        /// Set by LoadFromString and LoadBinFromResources, cleared only by UnLoad.
        /// </summary>
        public static bool loaded = false;

        /// <summary>
        /// Reads an Int32 header length, skips that many bytes, reads an Int32 record count, then
        /// reads that many records of 36 little-endian UInt32 values, 144 bytes each. With a 2-byte
        /// header and a count of 3, the stream holds 4 + 2 + 4 + 432 = 442 bytes. Rows are appended
        /// without clearing _datas.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(stream);
            // The header bytes are consumed only to reach the count; their content is not used.
            var ns = reader.ReadInt32();
            for (var s = 0; s < ns; s++)
            {
                reader.ReadByte();
            }
            // A count of zero or less reads no records; a stream shorter than count records ends
            // in EndOfStreamException from the reader.
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var tmpObj = new TankComponentBody();
				// Field order here must stay the same as in LoadFromString and the declarations; a
				// swap would shift every following value into the wrong field without any error.
				tmpObj.ID = reader.ReadUInt32();
				tmpObj.Dev = reader.ReadUInt32();
				tmpObj.Price = reader.ReadUInt32();
				tmpObj.Level = reader.ReadUInt32();
				tmpObj.TurretDownAngel = reader.ReadUInt32();
				tmpObj.TurretUpAngel = reader.ReadUInt32();
				tmpObj.Hp = reader.ReadUInt32();
				tmpObj.Armor1 = reader.ReadUInt32();
				tmpObj.Armor2 = reader.ReadUInt32();
				tmpObj.Armor3 = reader.ReadUInt32();
				tmpObj.ForwardSpeed = reader.ReadUInt32();
				tmpObj.BackSpeed = reader.ReadUInt32();
				tmpObj.ClimbingAngle = reader.ReadUInt32();
				tmpObj.StaticHide = reader.ReadUInt32();
				tmpObj.StaticFireHide = reader.ReadUInt32();
				tmpObj.DynamicHide = reader.ReadUInt32();
				tmpObj.DynamicFireHide = reader.ReadUInt32();
				tmpObj.Weight = reader.ReadUInt32();
				tmpObj.matchMinLevel = reader.ReadUInt32();
				tmpObj.matchMaxLevel = reader.ReadUInt32();
				tmpObj.AimSpread1 = reader.ReadUInt32();
				tmpObj.AimSpread2 = reader.ReadUInt32();
				tmpObj.AimSpread3 = reader.ReadUInt32();
				tmpObj.AimSpread4 = reader.ReadUInt32();
				tmpObj.AimSpread5 = reader.ReadUInt32();
				tmpObj.AimSpread6 = reader.ReadUInt32();
				tmpObj.AimSpread7 = reader.ReadUInt32();
				tmpObj.AimSpread8 = reader.ReadUInt32();
				tmpObj.ModuleHp1 = reader.ReadUInt32();
				tmpObj.ModuleHp2 = reader.ReadUInt32();
				tmpObj.ModuleHp3 = reader.ReadUInt32();
				tmpObj.ModuleHp4 = reader.ReadUInt32();
				tmpObj.ModuleHp5 = reader.ReadUInt32();
				tmpObj.ModuleHp6 = reader.ReadUInt32();
				tmpObj.ModuleHp7 = reader.ReadUInt32();
				tmpObj.ModuleHp8 = reader.ReadUInt32();

                // A repeated ID throws, and rows read before it stay in _datas.
                if (_datas.ContainsKey(tmpObj.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + tmpObj.ID);
                }
                _datas.Add(tmpObj.ID, tmpObj);
            }
            reader.Close();
            stream.Close();
        }

        public static void LoadFromString(string data)
        {
            // Set before parsing so that a datas read after this call does not replace the text
            // rows with the binary table, even if a row then throws.
            loaded = true;
            string[] lines = data.Split('\n');
            for (var i = 2; i < lines.Length; i++)
            {
                var line = lines[i];
                // Dropping \r lets CRLF files parse; a line holding only \r becomes empty and is
                // skipped.
                line = line.Replace("\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;
                  
                // A row with 35 tabs yields 36 fields; an extra trailing tab yields 37, and the
                // row throws before any field is parsed.
                string[] split = line.Split('\t');
                if (split.Length != memberCount)
                {
                    Debug.LogError("TankComponentBody严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("TankComponentBody严重错误，表头和表数据长度不一样");
                }


                var tmpObj = new TankComponentBody();
				// Each TryParse writes straight into the new object's field. Any failure throws
				// with the raw text, the split index i (the first data row is reported as 2) and
				// the column, so no partly filled row is stored. Values like -1, 2.5, a blank cell
				// or 4294967296 fail, while surrounding spaces are accepted.
				if (!uint.TryParse(split[0], out tmpObj.ID))
                {
                    throw new ArgumentException("数据有误:" + split[0] + " to uint 第" + i + "行,第0列");
                }
				if (!uint.TryParse(split[1], out tmpObj.Dev))
                {
                    throw new ArgumentException("数据有误:" + split[1] + " to uint 第" + i + "行,第1列");
                }
				if (!uint.TryParse(split[2], out tmpObj.Price))
                {
                    throw new ArgumentException("数据有误:" + split[2] + " to uint 第" + i + "行,第2列");
                }
				if (!uint.TryParse(split[3], out tmpObj.Level))
                {
                    throw new ArgumentException("数据有误:" + split[3] + " to uint 第" + i + "行,第3列");
                }
				if (!uint.TryParse(split[4], out tmpObj.TurretDownAngel))
                {
                    throw new ArgumentException("数据有误:" + split[4] + " to uint 第" + i + "行,第4列");
                }
				if (!uint.TryParse(split[5], out tmpObj.TurretUpAngel))
                {
                    throw new ArgumentException("数据有误:" + split[5] + " to uint 第" + i + "行,第5列");
                }
				if (!uint.TryParse(split[6], out tmpObj.Hp))
                {
                    throw new ArgumentException("数据有误:" + split[6] + " to uint 第" + i + "行,第6列");
                }
				if (!uint.TryParse(split[7], out tmpObj.Armor1))
                {
                    throw new ArgumentException("数据有误:" + split[7] + " to uint 第" + i + "行,第7列");
                }
				if (!uint.TryParse(split[8], out tmpObj.Armor2))
                {
                    throw new ArgumentException("数据有误:" + split[8] + " to uint 第" + i + "行,第8列");
                }
				if (!uint.TryParse(split[9], out tmpObj.Armor3))
                {
                    throw new ArgumentException("数据有误:" + split[9] + " to uint 第" + i + "行,第9列");
                }
				if (!uint.TryParse(split[10], out tmpObj.ForwardSpeed))
                {
                    throw new ArgumentException("数据有误:" + split[10] + " to uint 第" + i + "行,第10列");
                }
				if (!uint.TryParse(split[11], out tmpObj.BackSpeed))
                {
                    throw new ArgumentException("数据有误:" + split[11] + " to uint 第" + i + "行,第11列");
                }
				if (!uint.TryParse(split[12], out tmpObj.ClimbingAngle))
                {
                    throw new ArgumentException("数据有误:" + split[12] + " to uint 第" + i + "行,第12列");
                }
				if (!uint.TryParse(split[13], out tmpObj.StaticHide))
                {
                    throw new ArgumentException("数据有误:" + split[13] + " to uint 第" + i + "行,第13列");
                }
				if (!uint.TryParse(split[14], out tmpObj.StaticFireHide))
                {
                    throw new ArgumentException("数据有误:" + split[14] + " to uint 第" + i + "行,第14列");
                }
				if (!uint.TryParse(split[15], out tmpObj.DynamicHide))
                {
                    throw new ArgumentException("数据有误:" + split[15] + " to uint 第" + i + "行,第15列");
                }
				if (!uint.TryParse(split[16], out tmpObj.DynamicFireHide))
                {
                    throw new ArgumentException("数据有误:" + split[16] + " to uint 第" + i + "行,第16列");
                }
				if (!uint.TryParse(split[17], out tmpObj.Weight))
                {
                    throw new ArgumentException("数据有误:" + split[17] + " to uint 第" + i + "行,第17列");
                }
				if (!uint.TryParse(split[18], out tmpObj.matchMinLevel))
                {
                    throw new ArgumentException("数据有误:" + split[18] + " to uint 第" + i + "行,第18列");
                }
				if (!uint.TryParse(split[19], out tmpObj.matchMaxLevel))
                {
                    throw new ArgumentException("数据有误:" + split[19] + " to uint 第" + i + "行,第19列");
                }
				// Columns 20 to 27 fill AimSpread1 to AimSpread8 in order.
				if (!uint.TryParse(split[20], out tmpObj.AimSpread1))
                {
                    throw new ArgumentException("数据有误:" + split[20] + " to uint 第" + i + "行,第20列");
                }
				if (!uint.TryParse(split[21], out tmpObj.AimSpread2))
                {
                    throw new ArgumentException("数据有误:" + split[21] + " to uint 第" + i + "行,第21列");
                }
				if (!uint.TryParse(split[22], out tmpObj.AimSpread3))
                {
                    throw new ArgumentException("数据有误:" + split[22] + " to uint 第" + i + "行,第22列");
                }
				if (!uint.TryParse(split[23], out tmpObj.AimSpread4))
                {
                    throw new ArgumentException("数据有误:" + split[23] + " to uint 第" + i + "行,第23列");
                }
				if (!uint.TryParse(split[24], out tmpObj.AimSpread5))
                {
                    throw new ArgumentException("数据有误:" + split[24] + " to uint 第" + i + "行,第24列");
                }
				if (!uint.TryParse(split[25], out tmpObj.AimSpread6))
                {
                    throw new ArgumentException("数据有误:" + split[25] + " to uint 第" + i + "行,第25列");
                }
				if (!uint.TryParse(split[26], out tmpObj.AimSpread7))
                {
                    throw new ArgumentException("数据有误:" + split[26] + " to uint 第" + i + "行,第26列");
                }
				if (!uint.TryParse(split[27], out tmpObj.AimSpread8))
                {
                    throw new ArgumentException("数据有误:" + split[27] + " to uint 第" + i + "行,第27列");
                }
				// Columns 28 to 35 fill ModuleHp1 to ModuleHp8.
				if (!uint.TryParse(split[28], out tmpObj.ModuleHp1))
                {
                    throw new ArgumentException("数据有误:" + split[28] + " to uint 第" + i + "行,第28列");
                }
				if (!uint.TryParse(split[29], out tmpObj.ModuleHp2))
                {
                    throw new ArgumentException("数据有误:" + split[29] + " to uint 第" + i + "行,第29列");
                }
				if (!uint.TryParse(split[30], out tmpObj.ModuleHp3))
                {
                    throw new ArgumentException("数据有误:" + split[30] + " to uint 第" + i + "行,第30列");
                }
				if (!uint.TryParse(split[31], out tmpObj.ModuleHp4))
                {
                    throw new ArgumentException("数据有误:" + split[31] + " to uint 第" + i + "行,第31列");
                }
				if (!uint.TryParse(split[32], out tmpObj.ModuleHp5))
                {
                    throw new ArgumentException("数据有误:" + split[32] + " to uint 第" + i + "行,第32列");
                }
				if (!uint.TryParse(split[33], out tmpObj.ModuleHp6))
                {
                    throw new ArgumentException("数据有误:" + split[33] + " to uint 第" + i + "行,第33列");
                }
				if (!uint.TryParse(split[34], out tmpObj.ModuleHp7))
                {
                    throw new ArgumentException("数据有误:" + split[34] + " to uint 第" + i + "行,第34列");
                }
				if (!uint.TryParse(split[35], out tmpObj.ModuleHp8))
                {
                    throw new ArgumentException("数据有误:" + split[35] + " to uint 第" + i + "行,第35列");
                }

                // Same duplicate rule as the binary parser; an exception here leaves the earlier
                // rows of this call in _datas.
                if (_datas.ContainsKey(tmpObj.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + tmpObj.ID);
                }
                _datas.Add(tmpObj.ID, tmpObj);
            }
        }

        /// <summary>
        /// Text load for the current region. It clears first, and on a missing or empty asset it
        /// returns with the table empty. loaded then keeps its earlier value, so if it was false
        /// the next datas read falls back to binary.
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            var tablename = string.Empty;
            TextAsset t = null;
            // Region 6 uses Table/TankComponentBody.csv; another value such as 5 gives
            // Localization/Table_5/TankComponentBody.csv.
            if (SysEnv.region == 6)
            {
                tablename = "Table/TankComponentBody.csv";
            }
            else
            {
             tablename = "Localization/Table_" + SysEnv.region + "/" + "TankComponentBody" + ".csv";
            }
            
            t = ResManager.Load2(tablename) as TextAsset;
            if(t == null)
            {
                Debug.LogError(tablename + " 不存在！！！！");
                return;
            }
            string data = t.text;
            if(string.IsNullOrEmpty(data))
            {
                Debug.LogError(tablename + " 没有内容");
                return;
            }
            LoadFromString(data);
        }

        /// <summary>
        /// Default loader used by datas. loaded is set before the asset lookup, so a missing or
        /// empty asset leaves an empty table that is not retried until UnLoad.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            var tablename = string.Empty;
            TextAsset t = null;
            if (SysEnv.region == 6)
            {
                // Other regions read from a TableBin_ folder named with the region number under
                // Localization.
                tablename = "TableBin/TankComponentBody.bytes";
            }
            else
            {
             tablename = "Localization/TableBin_" + SysEnv.region + "/" + "TankComponentBody" + ".bytes";
            }
            
            t = ResManager.Load2(tablename) as TextAsset;
            if(t == null)
            {
                Debug.LogError(tablename + " 不存在！！！！");
                return;
            }
            byte[] data = t.bytes;
            if(data == null || data.Length == 0)
            {
                Debug.LogError(tablename + " 没有内容");
                return;
            }
            LoadFromBinanry(data);
        }

		/// <summary>
		/// Reads Table/TankComponentBody.csv regardless of region. The read happens before Clear,
		/// so a failed read keeps the current rows. Exceptions are logged with their message and
		/// not rethrown, which leaves any rows parsed before a bad line.
		/// </summary>
		public static void LoadFromStreaming()
		{
		    try
		    {
		         var tablename = "Table/TankComponentBody.csv";
		         var data = FileUtils.ReadStringFromStreaming(tablename);
		         Clear();
		         LoadFromString(data);
		    }
		    catch (Exception ex)
		    {
		         Debug.LogError(string.Format("表TankComponentBody数据有误! ({0})", ex.Message));
		    }
		}

		/// <summary>
		/// After this the next datas read reloads from the binary asset.
		/// </summary>
		public static void UnLoad()
		{
            Clear();
            loaded = false;
		}

		public static void Clear()
		{
			// Skips the call when _datas is null, which the datas setter allows, or already empty.
			if(_datas != null && _datas.Count > 0)
			{
				_datas.Clear();
			}
		}
		
		public static bool Contains(uint ID)
		{
			return datas.ContainsKey(ID);
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException for an unknown ID; call Contains first when the
		/// ID may be missing. Reading datas here can trigger the first load.
		/// </summary>
		public static TankComponentBody Get(uint ID)
		{
		    return datas[ID];
		}
		
		/// <summary>
		/// Each getter below fetches the row through Get and returns one field, so an unknown ID
		/// throws the same exception.
		/// </summary>
		public static uint GetDev(uint ID)
		{
		    return Get(ID).Dev;
		}

		public static uint GetPrice(uint ID)
		{
		    return Get(ID).Price;
		}

		public static uint GetLevel(uint ID)
		{
		    return Get(ID).Level;
		}

		public static uint GetTurretDownAngel(uint ID)
		{
		    return Get(ID).TurretDownAngel;
		}

		public static uint GetTurretUpAngel(uint ID)
		{
		    return Get(ID).TurretUpAngel;
		}

		public static uint GetHp(uint ID)
		{
		    return Get(ID).Hp;
		}

		public static uint GetArmor1(uint ID)
		{
		    return Get(ID).Armor1;
		}

		public static uint GetArmor2(uint ID)
		{
		    return Get(ID).Armor2;
		}

		public static uint GetArmor3(uint ID)
		{
		    return Get(ID).Armor3;
		}

		public static uint GetForwardSpeed(uint ID)
		{
		    return Get(ID).ForwardSpeed;
		}

		public static uint GetBackSpeed(uint ID)
		{
		    return Get(ID).BackSpeed;
		}

		public static uint GetClimbingAngle(uint ID)
		{
		    return Get(ID).ClimbingAngle;
		}

		public static uint GetStaticHide(uint ID)
		{
		    return Get(ID).StaticHide;
		}

		public static uint GetStaticFireHide(uint ID)
		{
		    return Get(ID).StaticFireHide;
		}

		public static uint GetDynamicHide(uint ID)
		{
		    return Get(ID).DynamicHide;
		}

		public static uint GetDynamicFireHide(uint ID)
		{
		    return Get(ID).DynamicFireHide;
		}

		public static uint GetWeight(uint ID)
		{
		    return Get(ID).Weight;
		}

		public static uint GetmatchMinLevel(uint ID)
		{
		    return Get(ID).matchMinLevel;
		}

		public static uint GetmatchMaxLevel(uint ID)
		{
		    return Get(ID).matchMaxLevel;
		}

		public static uint GetAimSpread1(uint ID)
		{
		    return Get(ID).AimSpread1;
		}

		public static uint GetAimSpread2(uint ID)
		{
		    return Get(ID).AimSpread2;
		}

		public static uint GetAimSpread3(uint ID)
		{
		    return Get(ID).AimSpread3;
		}

		public static uint GetAimSpread4(uint ID)
		{
		    return Get(ID).AimSpread4;
		}

		public static uint GetAimSpread5(uint ID)
		{
		    return Get(ID).AimSpread5;
		}

		public static uint GetAimSpread6(uint ID)
		{
		    return Get(ID).AimSpread6;
		}

		public static uint GetAimSpread7(uint ID)
		{
		    return Get(ID).AimSpread7;
		}

		public static uint GetAimSpread8(uint ID)
		{
		    return Get(ID).AimSpread8;
		}

		public static uint GetModuleHp1(uint ID)
		{
		    return Get(ID).ModuleHp1;
		}

		public static uint GetModuleHp2(uint ID)
		{
		    return Get(ID).ModuleHp2;
		}

		public static uint GetModuleHp3(uint ID)
		{
		    return Get(ID).ModuleHp3;
		}

		public static uint GetModuleHp4(uint ID)
		{
		    return Get(ID).ModuleHp4;
		}

		public static uint GetModuleHp5(uint ID)
		{
		    return Get(ID).ModuleHp5;
		}

		public static uint GetModuleHp6(uint ID)
		{
		    return Get(ID).ModuleHp6;
		}

		public static uint GetModuleHp7(uint ID)
		{
		    return Get(ID).ModuleHp7;
		}

		public static uint GetModuleHp8(uint ID)
		{
		    return Get(ID).ModuleHp8;
		}

		/// <summary>
		/// Returns a shallow copy; since every field is a uint, changing the copy leaves the row
		/// stored in _datas unchanged.
		/// </summary>
		public TankComponentBody Clone()
		{
	        return (TankComponentBody)this.MemberwiseClone();
		}
    }
}
