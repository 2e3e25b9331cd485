/*
 * Keeps engine component rows in one static dictionary keyed by ID, filled from a region-dependent
 * binary asset, a region-dependent text asset or a text file under streaming assets. The first
 * read of datas, whether direct or through Contains, Get and the field getters, runs the binary
 * load. The text loaders set loaded too, so whichever load ran last stays until UnLoad empties the
 * table and clears the flag. Both parsers only append, so the methods that call them clear first.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class TankComponentEngine
    {
        public uint ID;
        public uint Dev;
        public uint Price;
        public uint Level;
        public string Name;
        public uint Power;
        public uint Strength;
        public uint Weight;

        public TankComponentEngine()
        {
        }

        public TankComponentEngine(uint ID, uint Dev, uint Price, uint Level, string Name, uint Power, uint Strength, uint Weight)
        {
            this.ID = ID;
            this.Dev = Dev;
            this.Price = Price;
            this.Level = Level;
            this.Name = Name;
            this.Power = Power;
            this.Strength = Strength;
            this.Weight = Weight;
        }

        //表长度
        private static int memberCount = 8;
        public static Dictionary<uint, TankComponentEngine> _datas = new Dictionary<uint, TankComponentEngine>();
        /// <summary>
        /// Both the binary load and the text parser set this before any row is read, so a missing
        /// asset or a parse error still leaves it true; only UnLoad resets it.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// Reading this triggers the binary load only while loaded is false. After a text load,
        /// loaded is true, so the next read keeps those rows and does not load the binary file
        /// instead.
        /// </summary>
        public static Dictionary<uint, TankComponentEngine> datas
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
        /// then for each row four UInt32 values, a length-prefixed string for Name and three more
        /// UInt32 values, in field order. The read order must match the file exactly, and a short
        /// buffer throws EndOfStreamException.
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
                TankComponentEngine data = new TankComponentEngine();
                data.ID = reader.ReadUInt32();
                data.Dev = reader.ReadUInt32();
                data.Price = reader.ReadUInt32();
                data.Level = reader.ReadUInt32();
                data.Name = reader.ReadString();
                data.Power = reader.ReadUInt32();
                data.Strength = reader.ReadUInt32();
                data.Weight = reader.ReadUInt32();

                // A repeated ID throws with the earlier rows already added.
                if (_datas.ContainsKey(data.ID))
                    throw new System.ArgumentException("数据有误,主键重复:" + data.ID);
                _datas.Add(data.ID, data);
            }
            reader.Close();
            ms.Close();
        }

        /// <summary>
        /// Appends without clearing. Because loaded is set first, a throw partway through leaves
        /// loaded true and keeps the rows parsed so far.
        /// </summary>
        public static void LoadFromString(string data)
        {
            loaded = true;
            string _data = data;
            string[] lines = _data.Split('\n');

            // Starting at index 2 skips two header lines. Row numbers in the error messages are
            // this zero-based index, so the file's third line reports 2.
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                // Dropping carriage returns lets CRLF files parse like LF ones, and the empty
                // piece after a final newline is skipped.
                line = line.Replace("\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;

                string[] words = line.Split('\t');

                // A row needs exactly 8 cells: 7 tabs pass even when cells are empty, while an
                // extra trailing tab gives 9 and throws.
                if (words.Length != memberCount)
                {
                    Debug.LogError("TankComponentEngine严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("TankComponentEngine严重错误，表头和表数据长度不一样");
                }
                TankComponentEngine newData = new TankComponentEngine();
                // TryParse fails on blank cells, signed values such as -1 and values above
                // 4294967295.
                if (!uint.TryParse(words[0], out newData.ID))
                    throw new System.ArgumentException("数据有误:" + words[0] + " to uint " + "第" + i + "行" + ",第" + 0 + "列");
                if (!uint.TryParse(words[1], out newData.Dev))
                    throw new System.ArgumentException("数据有误:" + words[1] + " to uint " + "第" + i + "行" + ",第" + 1 + "列");
                if (!uint.TryParse(words[2], out newData.Price))
                    throw new System.ArgumentException("数据有误:" + words[2] + " to uint " + "第" + i + "行" + ",第" + 2 + "列");
                if (!uint.TryParse(words[3], out newData.Level))
                    throw new System.ArgumentException("数据有误:" + words[3] + " to uint " + "第" + i + "行" + ",第" + 3 + "列");
                newData.Name = words[4];
                if (!uint.TryParse(words[5], out newData.Power))
                    throw new System.ArgumentException("数据有误:" + words[5] + " to uint " + "第" + i + "行" + ",第" + 5 + "列");
                if (!uint.TryParse(words[6], out newData.Strength))
                    throw new System.ArgumentException("数据有误:" + words[6] + " to uint " + "第" + i + "行" + ",第" + 6 + "列");
                if (!uint.TryParse(words[7], out newData.Weight))
                    throw new System.ArgumentException("数据有误:" + words[7] + " to uint " + "第" + i + "行" + ",第" + 7 + "列");
                if (_datas.ContainsKey(newData.ID))
                    throw new System.ArgumentException("数据有误,主键重复:" + newData.ID);

                _datas.Add(newData.ID, newData);
            }
        }

        /// <summary>
        /// Region 6 reads Table/TankComponentEngine.csv, while region 3, for example, reads
        /// Localization/Table_3/TankComponentEngine.csv. A missing or empty asset only logs,
        /// leaving the table cleared and loaded unchanged, so if loaded was false the next read
        /// falls back to the binary load.
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;

            if (SysEnv.region == 6)
                path = "Table/TankComponentEngine.csv";
            else
                path = "Localization/Table_" + (int)SysEnv.region + "/TankComponentEngine.csv";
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
        /// Uses the same region rule with TableBin folders and .bytes files. Since loaded is set
        /// before the fetch, a missing asset leaves an empty table that datas will not retry until
        /// UnLoad.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            string path = string.Empty;

            if (SysEnv.region == 6)
                path = "TableBin/TankComponentEngine.bytes";
            else
                path = "Localization/TableBin_" + (int)SysEnv.region + "/TankComponentEngine.bytes";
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
        /// Uses the base path with no region folder. Clear runs only after the text is read, so a
        /// read that throws keeps the current rows; exceptions are logged, not rethrown, which can
        /// leave a partial table.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string path = "Table/TankComponentEngine.csv";
                string tempText = FileUtils.ReadStringFromStreaming(path);

                Clear();
                LoadFromString(tempText);
            }
            catch (System.Exception e)
            {
                Debug.LogError(string.Format("表TankComponentEngine数据有误! ({0})", e.Message));
            }
        }

        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        /// <summary>
        /// Empties the dictionary in place and leaves loaded as it is.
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
        /// An unknown ID throws KeyNotFoundException, so check Contains first; the first call may
        /// run the binary load.
        /// </summary>
        public static TankComponentEngine Get(uint ID)
        {
            return datas[ID];
        }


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
        public static uint GetPower(uint ID)
        {
            return Get(ID).Power;
        }
        public static uint GetStrength(uint ID)
        {
            return Get(ID).Strength;
        }
        public static uint GetWeight(uint ID)
        {
            return Get(ID).Weight;
        }

        /// <summary>
        /// Makes a shallow copy, but every field is a uint or a string, so edits to the copy do not
        /// reach the stored row.
        /// </summary>
        public TankComponentEngine Clone()
        {
            return (TankComponentEngine)this.MemberwiseClone();
        }



    }
}
