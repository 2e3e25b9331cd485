/*
 * Holds the equipment table as a static dictionary keyed by ID and fills it from one of three
 * sources: a binary asset, a tab-separated text asset picked by region, or a text file under
 * StreamingAssets. The first read through datas, Contains, Get or a Get accessor loads the binary
 * asset while loaded is false. LoadBinFromResources and LoadFromString both set loaded, so later
 * reads reuse whatever is in _datas, even an empty table after a failed load. Each loader clears
 * the table before parsing. Both parsers add rows without clearing and throw on a repeated key.
 * UnLoad empties the table and resets loaded so the next read loads again.
 */
namespace Table
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 装备属性表
    /// </summary>
    public class TankEquip 
    {
        /// <summary>
        /// Primary key: rows are stored in _datas under this value, and a second row with the same
        /// ID makes either parser throw.
        /// </summary>
        public System.UInt32 ID;
        public string Name;
        public string DESC;
        public System.UInt32 Price;
        ///<summary>
        ///升级价格系数
        ///</summary>
        public System.UInt32 LevelPrice;
        public System.UInt32 EffectValue1;
        public System.UInt32 EffectValue2;

        public TankEquip()
        {
        }

        public TankEquip( System.UInt32 ID, string Name, string DESC, System.UInt32 Price, System.UInt32 LevelPrice, System.UInt32 EffectValue1, System.UInt32 EffectValue2)
        {
            this.ID = ID;
            this.Name = Name;
            this.DESC = DESC;
            this.Price = Price;
            this.LevelPrice = LevelPrice;
            this.EffectValue1 = EffectValue1;
            this.EffectValue2 = EffectValue2;
        }

        /// <summary>
        /// Number of tab-separated columns a text row must have; LoadFromString rejects any row
        /// with more or fewer fields, so it has to change together with the fields both parsers
        /// read.
        /// </summary>
        private static int memberCount = 7;
        /// <summary>
        /// Shared by every loader and accessor. It is public, so code can read or replace it
        /// directly without going through datas or touching loaded.
        /// </summary>
        public static Dictionary<System.UInt32, TankEquip> _datas = new Dictionary<System.UInt32, TankEquip>();
        /// <summary>
        /// Set by LoadBinFromResources and LoadFromString, and reset only by UnLoad. While it is
        /// true, datas never loads again.
        /// </summary>
        public static bool loaded = false;

        public static Dictionary<System.UInt32, TankEquip> datas
        {
            get
            {
                // Loads lazily on first access. LoadBinFromResources sets loaded before it looks
                // up the asset, so a missing or empty asset still counts as loaded, and every
                // later read returns the empty table without retrying.
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return TankEquip._datas;
            }
            set
            {
                // Replaces the table without changing loaded; if loaded is still false, the next
                // read clears this new dictionary and loads the binary asset into it.
                TankEquip._datas = value;
            }
        }

        /// <summary>
        /// Reads the binary layout: an Int32 byte count for a header that is skipped, an Int32
        /// record count, then each record's fields in declaration order. Strings are BinaryReader
        /// length-prefixed strings and numbers are 4-byte little-endian UInt32 values. It neither
        /// clears the table nor sets loaded; its callers do that. Truncated data makes the reader
        /// throw partway, leaving the rows already added.
        /// </summary>
        public static void LoadFromBinanry( byte[] bytes )
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            // For example, a header count of 12 skips 12 bytes, so the next Int32 read is the
            // record count.
            int headerCount = reader.ReadInt32();
            for (int n = 0; n < headerCount; n++)
            {
                //先不读表头了因为在我们的自定义二进制表数据中已经包含
                reader.ReadByte();
            }
            int recordCount = reader.ReadInt32();
            for (int i = 0; i < recordCount; i++)
            {
                TankEquip v = new TankEquip();
                v.ID = reader.ReadUInt32();
                v.Name = reader.ReadString();
                v.DESC = reader.ReadString();
                v.Price = reader.ReadUInt32();
                v.LevelPrice = reader.ReadUInt32();
                v.EffectValue1 = reader.ReadUInt32();
                v.EffectValue2 = reader.ReadUInt32();

                // A repeated ID stops the load with an exception; earlier rows stay in _datas.
                if (_datas.ContainsKey(v.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + v.ID);
                }
                _datas.Add(v.ID, v);

            }
            reader.Close();
            ms.Close();
        }

        /// <summary>
        /// Parses text whose lines are separated by '\n' and whose columns are separated by tabs.
        /// The first two lines are treated as headers and skipped, '\r' is removed so CRLF files
        /// work, and blank lines are ignored.
        /// </summary>
        public static void LoadFromString(string data)
        {
            // Set before parsing, so a table that throws partway still counts as loaded, and datas
            // will not replace it with the binary asset.
            loaded = true;
            string data_string = data;
            string[] lines = data_string.Split('\n');
            // Starting at 2 skips the two header lines. The i in error messages is this zero-based
            // index, so the first data line is reported as 第2行.
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                line = line.Replace( "\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;
                
                string[] fields = line.Split( '\t');
                // For example, the row "5\tShield\tBlocks\t300\t2\t10\t0" splits into 7 fields and
                // passes; a description holding a tab would give 8 fields and throw.
                if (fields.Length != memberCount)
                {
                    Debug.LogError("TankEquip严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("TankEquip严重错误，表头和表数据长度不一样");
                }
                TankEquip v = new TankEquip();
                // TryParse accepts only unsigned integer text, so "-1", "" or "1.5" in a numeric
                // column throws with the row index and column number.
                if( !uint.TryParse(fields[0], out v.ID ))
                {
                    throw new ArgumentException("数据有误:" + fields[0] + " to uint 第" + i + "行,第0列" );
                }
                // Name and DESC are stored as-is, without trimming.
                v.Name = fields[1];
                v.DESC = fields[2];
                if( ! uint.TryParse(fields[3], out v.Price ))
                {
                    throw new ArgumentException("数据有误:" + fields[3] + " to uint 第" + i + "行,第3列" );
                }
                if( ! uint.TryParse(fields[4], out v.LevelPrice ))
                {
                    throw new ArgumentException("数据有误:" + fields[4] + " to uint 第" + i + "行,第4列" );
                }
                if( ! uint.TryParse(fields[5], out v.EffectValue1 ))
                {
                    throw new ArgumentException("数据有误:" + fields[5] + " to uint 第" + i + "行,第5列" );
                }
                if( ! uint.TryParse(fields[6], out v.EffectValue2 ))
                {
                    throw new ArgumentException("数据有误:" + fields[6] + " to uint 第" + i + "行,第6列" );
                }

                if (_datas.ContainsKey(v.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + v.ID);
                }
                _datas.Add(v.ID, v);

            }
        }
        

        /// <summary>
        /// 从Resources加载文本数据，并解析
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;
            TextAsset tableFile = null;
            // Region 6 reads from the shared Table folder; any other region reads from its own
            // Localization folder, for example region 3 gives
            // "Localization/Table_3/TankEquip.csv".
            if (SysEnv.region == 6)
            {
                path = "Table/TankEquip.csv";
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/TankEquip.csv";
            }	
            tableFile = ResManager.Load2(path) as TextAsset;
            // A missing or empty file only logs; the table is left cleared. Otherwise this path
            // sets loaded, so a later read of datas keeps this text data instead of loading the
            // binary table.
            if(tableFile == null )
            {
                Debug.LogError( path + " 不存在！！！！");
                return;
            }
            string data = tableFile.text;
            if (string.IsNullOrEmpty(data))
            {
                Debug.LogError( path + " 没有内容");
                return;
            }
            LoadFromString(data);
        }





        public static void LoadBinFromResources()
        {
            Clear();
            // Set before the lookup, so a failed load is not retried on the next read of datas;
            // only UnLoad resets it.
            loaded = true;
            string path = string.Empty;
            TextAsset tableFile = null;
            if (SysEnv.region == 6)
            {
                path = "TableBin/TankEquip.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/TankEquip.bytes";
            }
            tableFile = ResManager.Load2( path ) as TextAsset;
            if (tableFile == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            byte[] data = tableFile.bytes;
            if (data == null || data.Length == 0)
            {
                Debug.LogError(path + " 没有内容");
                return;
            }
            // LoadFromBinanry adds its rows to the table cleared at the top of this method.
            LoadFromBinanry(data);
        }
        /// <summary>
        /// 从StreamingAssets目前加载数据
        /// </summary>
        public static void LoadFromStreaming()
        {
            // Parse errors are logged and swallowed here. Rows added before the bad line remain,
            // and _datas is cleared first.
            try
            {
                string path = "Table/TankEquip.csv";
                // The file is read before Clear runs, so an exception from the read leaves the
                // existing rows in place; this path does not depend on region.
                string data = FileUtils.ReadStringFromStreaming(path);
                Clear();
                LoadFromString(data);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("表TankEquip数据有误! ({0})", e.Message));
            }
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public static void UnLoad()
        {
            // After this, the next read through datas loads the binary asset again.
            Clear();
            loaded = false;
        }

        /// <summary>
        /// 清空表
        /// </summary>
        public static void Clear()
        {
            // An empty table needs no work; a null table, which the datas setter allows, is left
            // null.
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }


        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Contains(System.UInt32 ID)
        {
            // Goes through datas, so it can trigger the first binary load.
            return datas.ContainsKey(ID);
        }

        /// <summary>
        /// 获取一行数据
        /// </summary>
        public static TankEquip Get(System.UInt32 ID)
        {
            // Indexing throws KeyNotFoundException for an ID not in the table; call Contains first
            // when the ID may be absent.
            return datas[ID];
        }

        /// <summary>
        /// Each accessor below looks the row up through Get, so it loads lazily and throws on an
        /// unknown ID in the same way.
        /// </summary>
        public static string GetName(System.UInt32 ID)
        {
            return Get(ID).Name;
        }
        public static string GetDESC(System.UInt32 ID)
        {
            return Get(ID).DESC;
        }
        public static System.UInt32 GetPrice(System.UInt32 ID)
        {
            return Get(ID).Price;
        }
        public static System.UInt32 GetLevelPrice(System.UInt32 ID)
        {
            return Get(ID).LevelPrice;
        }
        public static System.UInt32 GetEffectValue1(System.UInt32 ID)
        {
            return Get(ID).EffectValue1;
        }
        public static System.UInt32 GetEffectValue2(System.UInt32 ID)
        {
            return Get(ID).EffectValue2;
        }


    }
}
