/*
 * Keeps the gun table in a static dictionary keyed by Caliber, the first column, and loads it from
 * a binary asset, a region-specific tab-separated text asset, or a StreamingAssets text file.
 * While loaded is false, the first read through datas, Contains, Get or a Get accessor loads the
 * binary asset; after that, reads return _datas as it is. Both parsers append rows to the current
 * table and reject a repeated caliber with an exception, so the loaders clear the table before
 * calling them. Only UnLoad resets loaded.
 */
namespace Table
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 火炮属性表
    /// </summary>
    public class TankGun 
    {
        ///<summary>
        ///口径
        ///</summary>
        public System.UInt32 Caliber;
        /// <summary>
        /// Both parsers read these four values in this order after Caliber, so reordering the
        /// fields means changing the binary reader and the text column indices together.
        /// </summary>
        public System.UInt32 moduleHurt;
        public System.UInt32 MaxBomb;
        public System.UInt32 Distance;
        public System.UInt32 Speed;

        public TankGun()
        {
        }

        public TankGun( System.UInt32 Caliber, System.UInt32 moduleHurt, System.UInt32 MaxBomb, System.UInt32 Distance, System.UInt32 Speed)
        {
            this.Caliber = Caliber;
            this.moduleHurt = moduleHurt;
            this.MaxBomb = MaxBomb;
            this.Distance = Distance;
            this.Speed = Speed;
        }

        /// <summary>
        /// Five tab-separated columns, Caliber followed by the four values; a row with any other
        /// count throws.
        /// </summary>
        private static int memberCount = 5;
        /// <summary>
        /// Keyed by Caliber, so two guns with the same caliber cannot both be stored; the second
        /// one makes the load throw.
        /// </summary>
        public static Dictionary<System.UInt32, TankGun> _datas = new Dictionary<System.UInt32, TankGun>();
        public static bool loaded = false;

        public static Dictionary<System.UInt32, TankGun> datas
        {
            get
            {
                // LoadBinFromResources marks the table loaded before it finds its asset, so this
                // branch runs at most once until UnLoad, even if nothing was loaded.
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return TankGun._datas;
            }
            set
            {
                // Assigning here leaves loaded unchanged; while loaded is false, the next read
                // clears the assigned dictionary and loads into it.
                TankGun._datas = value;
            }
        }

        /// <summary>
        /// Binary layout: an Int32 header length and that many header bytes, an Int32 record count,
        /// then five little-endian UInt32 values per record. For example, a record count of 4 after
        /// a 0-length header is followed by 4 × 20 = 80 bytes of records.
        /// </summary>
        public static void LoadFromBinanry( byte[] bytes )
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            int headerCount = reader.ReadInt32();
            for (int n = 0; n < headerCount; n++)
            {
                //先不读表头了因为在我们的自定义二进制表数据中已经包含
                reader.ReadByte();
            }
            int recordCount = reader.ReadInt32();
            for (int i = 0; i < recordCount; i++)
            {
                TankGun v = new TankGun();
                v.Caliber = reader.ReadUInt32();
                v.moduleHurt = reader.ReadUInt32();
                v.MaxBomb = reader.ReadUInt32();
                v.Distance = reader.ReadUInt32();
                v.Speed = reader.ReadUInt32();

                // Stops at the first duplicate caliber; the rows before it stay in the table.
                if (_datas.ContainsKey(v.Caliber))
                {
                    throw new ArgumentException("数据有误,主键重复:" + v.Caliber);
                }
                _datas.Add(v.Caliber, v);

            }
            reader.Close();
            ms.Close();
        }

        /// <summary>
        /// Text parser: the first two '\n'-separated lines are skipped as headers, '\r' is
        /// stripped, and blank lines are skipped. Every other line must split on tabs into exactly
        /// memberCount unsigned integers.
        /// </summary>
        public static void LoadFromString(string data)
        {
            // Marked loaded up front, so a text table that fails partway is not replaced by the
            // binary table on the next read.
            loaded = true;
            string data_string = data;
            string[] lines = data_string.Split('\n');
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                line = line.Replace( "\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;
                
                string[] fields = line.Split( '\t');
                // For example, "75\t120\t3\t800\t40" gives five fields and a gun keyed by caliber
                // 75; a row missing its last column gives four fields and throws.
                if (fields.Length != memberCount)
                {
                    Debug.LogError("TankGun严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("TankGun严重错误，表头和表数据长度不一样");
                }
                TankGun v = new TankGun();
                // Each failed TryParse reports i, the zero-based index into all lines including
                // the headers, along with the column index; "-5" or an empty cell fails.
                if( ! uint.TryParse(fields[0], out v.Caliber ))
                {
                    throw new ArgumentException("数据有误:" + fields[0] + " to uint 第" + i + "行,第0列" );
                }
                if( ! uint.TryParse(fields[1], out v.moduleHurt ))
                {
                    throw new ArgumentException("数据有误:" + fields[1] + " to uint 第" + i + "行,第1列" );
                }
                if( ! uint.TryParse(fields[2], out v.MaxBomb ))
                {
                    throw new ArgumentException("数据有误:" + fields[2] + " to uint 第" + i + "行,第2列" );
                }
                if( ! uint.TryParse(fields[3], out v.Distance ))
                {
                    throw new ArgumentException("数据有误:" + fields[3] + " to uint 第" + i + "行,第3列" );
                }
                if( ! uint.TryParse(fields[4], out v.Speed ))
                {
                    throw new ArgumentException("数据有误:" + fields[4] + " to uint 第" + i + "行,第4列" );
                }

                if (_datas.ContainsKey(v.Caliber))
                {
                    throw new ArgumentException("数据有误,主键重复:" + v.Caliber);
                }
                _datas.Add(v.Caliber, v);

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
            // Region 6 reads "Table/TankGun.csv"; any other region, for example 2, reads
            // "Localization/Table_2/TankGun.csv".
            if (SysEnv.region == 6)
            {
                path = "Table/TankGun.csv";
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/TankGun.csv";
            }	
            tableFile = ResManager.Load2(path) as TextAsset;
            // If the asset is missing or empty, the table stays cleared and loaded is not set
            // here, so if it was false the next read of datas loads the binary asset.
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
            // Because loaded is set before the lookup, a missing or empty binary asset leaves an
            // empty table that datas returns without retrying.
            loaded = true;
            string path = string.Empty;
            TextAsset tableFile = null;
            if (SysEnv.region == 6)
            {
                path = "TableBin/TankGun.bytes";
            }
            else
            {
                // Uses the same region rule as the text loader, under TableBin folders.
                path = "Localization/TableBin_" + SysEnv.region + "/TankGun.bytes";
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
            LoadFromBinanry(data);
        }
        /// <summary>
        /// 从StreamingAssets目前加载数据
        /// </summary>
        public static void LoadFromStreaming()
        {
            // Failures are logged, not thrown. The table is cleared before parsing, and may end up
            // partially filled if parsing fails.
            try
            {
                string path = "Table/TankGun.csv";
                // The read happens before Clear, so if the read throws, the previous rows are
                // kept; the path is fixed and ignores region.
                string data = FileUtils.ReadStringFromStreaming(path);
                Clear();
                LoadFromString(data);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("表TankGun数据有误! ({0})", e.Message));
            }
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            // Resets the lazy-load flag, so the next access through datas reloads the binary
            // asset.
            loaded = false;
        }

        /// <summary>
        /// 清空表
        /// </summary>
        public static void Clear()
        {
            // Skips both a null table, which the datas setter can produce, and an empty one.
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }


        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Contains(System.UInt32 Caliber)
        {
            return datas.ContainsKey(Caliber);
        }

        /// <summary>
        /// 获取一行数据
        /// </summary>
        public static TankGun Get(System.UInt32 Caliber)
        {
            // Throws KeyNotFoundException for an unknown caliber; Contains checks without
            // throwing.
            return datas[Caliber];
        }

        /// <summary>
        /// The accessors below share Get's lazy load and its exception on an unknown caliber;
        /// Caliber has no accessor because it is the key.
        /// </summary>
        public static System.UInt32 GetmoduleHurt(System.UInt32 Caliber)
        {
            return Get(Caliber).moduleHurt;
        }
        public static System.UInt32 GetMaxBomb(System.UInt32 Caliber)
        {
            return Get(Caliber).MaxBomb;
        }
        public static System.UInt32 GetDistance(System.UInt32 Caliber)
        {
            return Get(Caliber).Distance;
        }
        public static System.UInt32 GetSpeed(System.UInt32 Caliber)
        {
            return Get(Caliber).Speed;
        }


    }
}
