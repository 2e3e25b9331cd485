/*
 * Keeps gun component rows in a static dictionary keyed by ID. The rows are loaded lazily from a
 * region-dependent binary asset when datas is first read, or on demand from a text asset or a
 * streaming-assets file. The loaded flag is shared by every load path, so after any load, reads
 * return the current rows until UnLoad clears them and the next read loads the binary asset again.
 * Four columns stay as raw strings, and two of them, Attack and Penetrate, are split into integers
 * by the instance helpers at the end.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    /// <summary>
    /// Each instance is one row. The static members hold the whole table for every caller.
    /// </summary>
    public class TankComponentGun
    {
        public uint ID;
        public uint Dev;
        public uint Price;
        public uint Level;
        public string Name;
        public uint Caliber;
        public uint LoadBulletNum;
        public uint LoadBulletCD;
        public uint LoadBulletSpeed;
        public uint Rateire;
        /// <summary>
        /// Raw '|'-separated text, parsed per index by the instance GetPenetrate(int).
        /// </summary>
        public string Penetrate;
        /// <summary>
        /// Raw '|'-separated text, parsed per index by the instance GetAttack(int).
        /// </summary>
        public string Attack;
        public uint OneHundredAccuracy;
        public uint AimTime;
        public uint Strength;
        public uint Weight;
        public string ApplyBulletType;
        public string BulletPrice;
        public uint MaxBomb;

        public TankComponentGun()
        {
        }

        public TankComponentGun(uint ID, uint Dev, uint Price, uint Level, string Name, uint Caliber, uint LoadBulletNum, uint LoadBulletCD, uint LoadBulletSpeed, uint Rateire, string Penetrate, string Attack, uint OneHundredAccuracy, uint AimTime, uint Strength, uint Weight, string ApplyBulletType, string BulletPrice, uint MaxBomb)
        {
            this.ID = ID;
            this.Dev = Dev;
            this.Price = Price;
            this.Level = Level;
            this.Name = Name;
            this.Caliber = Caliber;
            this.LoadBulletNum = LoadBulletNum;
            this.LoadBulletCD = LoadBulletCD;
            this.LoadBulletSpeed = LoadBulletSpeed;
            this.Rateire = Rateire;
            this.Penetrate = Penetrate;
            this.Attack = Attack;
            this.OneHundredAccuracy = OneHundredAccuracy;
            this.AimTime = AimTime;
            this.Strength = Strength;
            this.Weight = Weight;
            this.ApplyBulletType = ApplyBulletType;
            this.BulletPrice = BulletPrice;
            this.MaxBomb = MaxBomb;
        }

        //表长度
        private static int memberCount = 19;
        /// <summary>
        /// The loaders write to this field directly, not through datas, so parsing never triggers
        /// the lazy binary load.
        /// </summary>
        public static Dictionary<uint, TankComponentGun> _datas = new Dictionary<uint, TankComponentGun>();
        /// <summary>
        /// Set at the start of both the binary load and the text parser, before any row is read. A
        /// missing asset or a throw partway therefore still leaves it true, and only UnLoad clears
        /// it.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// The first read triggers the binary load, which happens once per loaded flag. A text load
        /// also sets loaded, so the next read here keeps the text data.
        /// </summary>
        public static Dictionary<uint, TankComponentGun> datas
        {
            get
            {
                if (!loaded)
                    LoadBinFromResources();
                return _datas;
            }
            set { _datas = value; }
        }

        /// <summary>
        /// Reads little-endian data: an Int32 count of header bytes to skip, an Int32 row count,
        /// then 19 values per row in field order. These are four UInt32, a string for Name, five
        /// UInt32, two strings, four UInt32, two strings and a final UInt32. Strings use
        /// BinaryReader's length prefix, and any mismatch with the writer shifts every later field.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            int keyNum = reader.ReadInt32();
            for (int j = 0; j < keyNum; j++)
                reader.ReadByte();//跳过key

            int dataNum = reader.ReadInt32();
            for (int i = 0; i < dataNum; i++)
            {
                TankComponentGun data = new TankComponentGun();
                data.ID = reader.ReadUInt32();
                data.Dev = reader.ReadUInt32();
                data.Price = reader.ReadUInt32();
                data.Level = reader.ReadUInt32();
                data.Name = reader.ReadString();
                data.Caliber = reader.ReadUInt32();
                data.LoadBulletNum = reader.ReadUInt32();
                data.LoadBulletCD = reader.ReadUInt32();
                data.LoadBulletSpeed = reader.ReadUInt32();
                data.Rateire = reader.ReadUInt32();
                data.Penetrate = reader.ReadString();
                data.Attack = reader.ReadString();
                data.OneHundredAccuracy = reader.ReadUInt32();
                data.AimTime = reader.ReadUInt32();
                data.Strength = reader.ReadUInt32();
                data.Weight = reader.ReadUInt32();
                data.ApplyBulletType = reader.ReadString();
                data.BulletPrice = reader.ReadString();
                data.MaxBomb = reader.ReadUInt32();

                // A duplicate ID throws after the rows before it were already added.
                if (_datas.ContainsKey(data.ID))
                    throw new System.ArgumentException("数据有误,主键重复:" + data.ID);
                _datas.Add(data.ID, data);
            }
            reader.Close();
            ms.Close();
        }

        /// <summary>
        /// Expects tab-separated text after two header lines. It appends to whatever _datas holds
        /// and sets loaded before parsing, so a throw keeps both the partial rows and the flag.
        /// </summary>
        public static void LoadFromString(string data)
        {
            loaded = true;
            string _data = data;
            string[] lines = _data.Split('\n');

            // Index 2 skips the two header lines. The row number in each message is this
            // zero-based index, so the file's third line is reported as row 2.
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                // Stripping '\r' handles CRLF line ends; a line that is then empty, such as the
                // one after a trailing newline, is skipped.
                line = line.Replace("\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;

                string[] words = line.Split('\t');

                // Each row must split into exactly 19 cells, so empty cells still need their tabs,
                // and one extra trailing tab makes 20 and throws.
                if (words.Length != memberCount)
                {
                    Debug.LogError("TankComponentGun严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("TankComponentGun严重错误，表头和表数据长度不一样");
                }
                TankComponentGun newData = new TankComponentGun();
                // Each numeric cell must parse as a uint: an empty cell, -5 or 4294967296 throws
                // with its zero-based row and column.
                if (!uint.TryParse(words[0], out newData.ID))
                    throw new System.ArgumentException("数据有误:" + words[0] + " to uint " + "第" + i + "行" + ",第" + 0 + "列");
                if (!uint.TryParse(words[1], out newData.Dev))
                    throw new System.ArgumentException("数据有误:" + words[1] + " to uint " + "第" + i + "行" + ",第" + 1 + "列");
                if (!uint.TryParse(words[2], out newData.Price))
                    throw new System.ArgumentException("数据有误:" + words[2] + " to uint " + "第" + i + "行" + ",第" + 2 + "列");
                if (!uint.TryParse(words[3], out newData.Level))
                    throw new System.ArgumentException("数据有误:" + words[3] + " to uint " + "第" + i + "行" + ",第" + 3 + "列");
                newData.Name = words[4];
                if (!uint.TryParse(words[5], out newData.Caliber))
                    throw new System.ArgumentException("数据有误:" + words[5] + " to uint " + "第" + i + "行" + ",第" + 5 + "列");
                if (!uint.TryParse(words[6], out newData.LoadBulletNum))
                    throw new System.ArgumentException("数据有误:" + words[6] + " to uint " + "第" + i + "行" + ",第" + 6 + "列");
                if (!uint.TryParse(words[7], out newData.LoadBulletCD))
                    throw new System.ArgumentException("数据有误:" + words[7] + " to uint " + "第" + i + "行" + ",第" + 7 + "列");
                if (!uint.TryParse(words[8], out newData.LoadBulletSpeed))
                    throw new System.ArgumentException("数据有误:" + words[8] + " to uint " + "第" + i + "行" + ",第" + 8 + "列");
                if (!uint.TryParse(words[9], out newData.Rateire))
                    throw new System.ArgumentException("数据有误:" + words[9] + " to uint " + "第" + i + "行" + ",第" + 9 + "列");
                // Columns 4, 10, 11, 16 and 17 are copied as-is with no validation; an empty cell
                // gives an empty string.
                newData.Penetrate = words[10];
                newData.Attack = words[11];
                if (!uint.TryParse(words[12], out newData.OneHundredAccuracy))
                    throw new System.ArgumentException("数据有误:" + words[12] + " to uint " + "第" + i + "行" + ",第" + 12 + "列");
                if (!uint.TryParse(words[13], out newData.AimTime))
                    throw new System.ArgumentException("数据有误:" + words[13] + " to uint " + "第" + i + "行" + ",第" + 13 + "列");
                if (!uint.TryParse(words[14], out newData.Strength))
                    throw new System.ArgumentException("数据有误:" + words[14] + " to uint " + "第" + i + "行" + ",第" + 14 + "列");
                if (!uint.TryParse(words[15], out newData.Weight))
                    throw new System.ArgumentException("数据有误:" + words[15] + " to uint " + "第" + i + "行" + ",第" + 15 + "列");
                newData.ApplyBulletType = words[16];
                newData.BulletPrice = words[17];
                if (!uint.TryParse(words[18], out newData.MaxBomb))
                    throw new System.ArgumentException("数据有误:" + words[18] + " to uint " + "第" + i + "行" + ",第" + 18 + "列");
                if (_datas.ContainsKey(newData.ID))
                    throw new System.ArgumentException("数据有误,主键重复:" + newData.ID);

                _datas.Add(newData.ID, newData);
            }
        }

        /// <summary>
        /// Clears, then chooses the text asset by region: region 6 uses Table/TankComponentGun.csv,
        /// while region 2, for example, uses Localization/Table_2/TankComponentGun.csv. A missing
        /// or empty asset only logs, with the table left empty and loaded unchanged.
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;

            if (SysEnv.region == 6)
                path = "Table/TankComponentGun.csv";
            else
                path = "Localization/Table_" + (int)SysEnv.region + "/TankComponentGun.csv";
            TextAsset tempAsset = ResManager.Load2(path) as TextAsset;
            if (tempAsset == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }

            string _data = tempAsset.text;
            if (string.IsNullOrEmpty(_data))
            {
                Debug.LogError(path + " 没有内容");
                return;
            }

            LoadFromString(_data);
        }

        /// <summary>
        /// Applies the same region rule to TableBin folders and .bytes assets. loaded is set before
        /// the asset is fetched, so a missing asset leaves an empty table that datas will not
        /// reload until UnLoad.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            string path = string.Empty;

            if (SysEnv.region == 6)
                path = "TableBin/TankComponentGun.bytes";
            else
                path = "Localization/TableBin_" + (int)SysEnv.region + "/TankComponentGun.bytes";
            TextAsset tempAsset = ResManager.Load2(path) as TextAsset;
            if (tempAsset == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            byte[] data = tempAsset.bytes;
            if (data == null || data.Length == 0)
            {
                Debug.LogError(path + " 没有内容");
                return;
            }

            LoadFromBinanry(data);
        }

        /// <summary>
        /// Always reads the base path, whatever the region. The text is read before Clear, so a
        /// read that throws leaves the current rows. Any exception is logged and swallowed, which
        /// can leave a partly filled table.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string path = "Table/TankComponentGun.csv";
                string tempText = FileUtils.ReadStringFromStreaming(path);

                Clear();
                LoadFromString(tempText);
            }
            catch (System.Exception e)
            {
                Debug.LogError(string.Format("表TankComponentGun数据有误! ({0})", e.Message));
            }
        }

        /// <summary>
        /// With loaded false, the next datas read loads the binary asset again.
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        /// <summary>
        /// Clears the same dictionary in place, so any reference to it sees the rows gone. loaded
        /// is not touched.
        /// </summary>
        public static void Clear()
        {
            if (_datas == null || _datas.Count == 0)
                return;
            _datas.Clear();
        }

        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }
        /// <summary>
        /// Uses the dictionary indexer, so an ID that is not present throws KeyNotFoundException.
        /// The first call can trigger the binary load through datas.
        /// </summary>
        public static TankComponentGun Get(uint ID)
        {
            return datas[ID];
        }


        /// <summary>
        /// Every static getter below looks up through Get and throws the same way for an unknown
        /// ID.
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
        public static string GetName(uint ID)
        {
            return Get(ID).Name;
        }
        public static uint GetCaliber(uint ID)
        {
            return Get(ID).Caliber;
        }
        public static uint GetLoadBulletNum(uint ID)
        {
            return Get(ID).LoadBulletNum;
        }
        public static uint GetLoadBulletCD(uint ID)
        {
            return Get(ID).LoadBulletCD;
        }
        public static uint GetLoadBulletSpeed(uint ID)
        {
            return Get(ID).LoadBulletSpeed;
        }
        public static uint GetRateire(uint ID)
        {
            return Get(ID).Rateire;
        }
        /// <summary>
        /// Returns the raw string; the instance GetPenetrate(int) parses one piece of it.
        /// </summary>
        public static string GetPenetrate(uint ID)
        {
            return Get(ID).Penetrate;
        }
        /// <summary>
        /// Returns the raw string; the instance GetAttack(int) parses one piece of it.
        /// </summary>
        public static string GetAttack(uint ID)
        {
            return Get(ID).Attack;
        }
        public static uint GetOneHundredAccuracy(uint ID)
        {
            return Get(ID).OneHundredAccuracy;
        }
        public static uint GetAimTime(uint ID)
        {
            return Get(ID).AimTime;
        }
        public static uint GetStrength(uint ID)
        {
            return Get(ID).Strength;
        }
        public static uint GetWeight(uint ID)
        {
            return Get(ID).Weight;
        }
        public static string GetApplyBulletType(uint ID)
        {
            return Get(ID).ApplyBulletType;
        }
        public static string GetBulletPrice(uint ID)
        {
            return Get(ID).BulletPrice;
        }
        public static uint GetMaxBomb(uint ID)
        {
            return Get(ID).MaxBomb;
        }
        /// <summary>
        /// Makes a shallow copy, but every field is a uint or an immutable string, so changing the
        /// copy leaves the table row as it is.
        /// </summary>
        public TankComponentGun Clone()
        {
            return (TankComponentGun)this.MemberwiseClone();
        }

        /// <summary>
        /// Splits on every call and returns the piece at idx, counting from 0. For example, Attack
        /// "120|150|180" with idx 1 returns 150. An idx past the last piece throws
        /// IndexOutOfRangeException, and a piece that is not an integer throws FormatException.
        /// </summary>
        public int GetAttack(int idx)
        {
            string[] strs = Attack.Split('|');
            return int.Parse(strs[idx]);
        }

        /// <summary>
        /// Works like GetAttack(int) on Penetrate: "30|45" with idx 0 returns 30.
        /// </summary>
        public int GetPenetrate(int idx)
        {
            string[] strs = Penetrate.Split('|');
            return int.Parse(strs[idx]);
        }
    }
}
