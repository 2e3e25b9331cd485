/*
 * Holds a lookup table of records keyed by ID, each with a Num and a Gold value, in a static
 * dictionary shared by every caller. The first read of datas, Contains or any getter loads the
 * binary resource. LoadFromResources and LoadFromStreaming fill the same dictionary from
 * tab-separated text instead. Each loader clears the dictionary before parsing, and both parsers
 * throw on a repeated ID. UnLoad empties the table and resets the loaded flag, so the next read
 * loads the binary file again.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class Parking
    {
        public uint ID;
        public uint Num;
        public uint Gold;

        public Parking()
        {
        }

        public Parking(uint ID, uint Num, uint Gold)
        {
                    this.ID = ID;
                    this.Num = Num;
                    this.Gold = Gold;
        }

        /// <summary>
        /// Number of tab-separated columns a text row must have, matching the three fields above.
        /// </summary>
        private static int memberCount = 3;
        /// <summary>
        /// Shared by every loader and lookup. The two parsers add to it without clearing, so their
        /// callers clear it first.
        /// </summary>
        public static Dictionary<uint, Parking> _datas = new Dictionary<uint, Parking>();
        /// <summary>
        /// Set before parsing starts, so a load that fails partway still counts as loaded and the
        /// datas getter does not retry it.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// The first read loads the binary table. The text loaders also set loaded, so a table
        /// filled only from text is not replaced by the binary file on first access.
        /// </summary>
        public static Dictionary<uint, Parking> datas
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
                // Replaces the dictionary but leaves loaded unchanged. If loaded is still false,
                // the next read clears the new dictionary and refills it from the binary file.
                _datas = value;
            }
        }

        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader stream = new BinaryReader(ms);
            // The binary layout starts with an Int32 byte count of a header whose bytes are
            // skipped, then an Int32 record count. BinaryReader reads both little-endian.
            int fieldLength = stream.ReadInt32();
            for (int i = 0; i < fieldLength; i++)
            {
                stream.ReadByte();
            }
            int recordLength = stream.ReadInt32();
            for (int i = 0; i < recordLength; i++)
            {
                // Each record is three UInt32 values read in declaration order, 12 bytes in all,
                // so this order must match the file's layout exactly.
                Parking t = new Parking();
                t.ID = stream.ReadUInt32();
                t.Num = stream.ReadUInt32();
                t.Gold = stream.ReadUInt32();
                // A repeated ID throws, and the records read before it stay in the dictionary.
                if (_datas.ContainsKey(t.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.ID);
                }
                _datas.Add(t.ID, t);
            }
            stream.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            loaded = true;
            string str = data;
            // Rows 0 and 1 are skipped as header lines. Data starts at index 2, and that index is
            // the row number put in error messages.
            string[] rows = str.Split('\n');
            for (int i = 2; i < rows.Length; i++)
            {
                string row = rows[i];

                //Android 上读取txt文件后包含\r
                row = row.Replace("\r", string.Empty);

                // Blank rows, such as the one after a trailing newline, are skipped. A row holding
                // only spaces is not blank and fails the column-count check.
                if (string.IsNullOrEmpty(row)) continue;
                string[] fields = row.Split('\t');
                if (fields.Length != memberCount)
                {
                    Debug.LogError("Parking严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("Parking严重错误，表头和表数据长度不一样");
                }
                Parking t = new Parking();
                // Empty text, negative numbers and values above 4294967295 all fail to parse and
                // throw. For example, the row 5\t3\t200 yields ID 5, Num 3 and Gold 200.
                if (!uint.TryParse(fields[0], out t.ID))
                {
                    throw new ArgumentException("数据有误:" + fields[0] + " to uint 第" + i + "行,第0列");
                }
                if (!uint.TryParse(fields[1], out t.Num))
                {
                    throw new ArgumentException("数据有误:" + fields[1] + " to uint 第" + i + "行,第1列");
                }
                if (!uint.TryParse(fields[2], out t.Gold))
                {
                    throw new ArgumentException("数据有误:" + fields[2] + " to uint 第" + i + "行,第2列");
                }
                if (_datas.ContainsKey(t.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.ID);
                }
                _datas.Add(t.ID, t);
            }
        }

        public static void LoadFromResources()
        {
            Parking.Clear();
            string filename = string.Empty;
            TextAsset textAsset = null;
            // Region 6 reads the base table folder, and any other region reads its own folder;
            // region 3, for example, gives Localization/Table_3/Parking.csv.
            if (SysEnv.region == 6)
            {
                filename = "Table/Parking.csv";
            }
            else
            {
                filename = "Localization/Table_" + SysEnv.region + "/Parking.csv";
            }
            textAsset = ResManager.Load2(filename) as TextAsset;
            // A missing or empty asset is only logged and leaves the table empty. loaded is not
            // changed because LoadFromString is never reached.
            if (textAsset == null)
            {
                Debug.LogError(filename + " 不存在！！！！");
                return;
            }
            string content = textAsset.text;
            if (string.IsNullOrEmpty(content))
            {
                Debug.LogError(filename + " 没有内容");
                return;
            }
            LoadFromString(content);
        }

        public static void LoadBinFromResources()
        {
            Parking.Clear();
            // loaded is set before the file is checked, so a missing or empty binary file leaves
            // an empty table that later reads do not reload.
            loaded = true;
            string filename = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == 6)
            {
                filename = "TableBin/Parking.bytes";
            }
            else
            {
                filename = "Localization/TableBin_" + SysEnv.region + "/Parking.bytes";
            }
            textAsset = ResManager.Load2(filename) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError(filename + " 不存在！！！！");
                return;
            }
            Byte[] bytes = textAsset.bytes;
            if (bytes == null || bytes.Length == 0)
            {
                Debug.LogError(filename + " 没有内容");
                return;
            }
            LoadFromBinanry(bytes);
        }

        /// <summary>
        /// Errors are logged and swallowed, so a bad file can leave the table partly filled.
        /// The table is cleared first, so calling it twice raises no duplicate-key error.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string filename = "Table/Parking.csv";
                // The file is read before Clear runs, so a failed read keeps the current rows.
                string content = FileUtils.ReadStringFromStreaming(filename);
                Clear();
                LoadFromString(content);
            }
            catch (Exception exception)
            {
                Debug.LogError(string.Format("表Parking数据有误! ({0})", exception.Message));
            }
        }

        public static void UnLoad()
        {
            Parking.Clear();
            // With loaded false, the next read of datas or any lookup loads the binary file again.
            loaded = false;
        }

        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }

        public static Parking Get(uint ID)
        {
            // Reads through datas, so it can trigger the first load. A missing ID makes the
            // dictionary indexer throw KeyNotFoundException, so check Contains first when the ID
            // may be absent.
            return datas[ID];
        }

        public static uint GetNum(uint ID)
        {
            return Get(ID).Num;
        }

        public static uint GetGold(uint ID)
        {
            return Get(ID).Gold;
        }
    }
}
