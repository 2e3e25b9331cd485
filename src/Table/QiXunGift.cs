/*
 * Keeps a static table of records keyed by a string Pid, each holding four Type/Value pairs of
 * uint. The first read of datas, Contains or any getter loads the binary resource.
 * LoadFromResources and LoadFromStreaming fill the same dictionary from tab-separated text with
 * nine columns. Both parsers only add to the shared dictionary and throw on a repeated Pid, so
 * each loader clears it before parsing. UnLoad empties the table and resets loaded so the next
 * read reloads the binary file.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class QiXunGift
    {
        public string Pid;
        public uint Type1;
        public uint Value1;
        public uint Type2;
        public uint Value2;
        public uint Type3;
        public uint Value3;
        public uint Type4;
        public uint Value4;

        public QiXunGift()
        {
        }

        public QiXunGift(string Pid, uint Type1, uint Value1, uint Type2, uint Value2, uint Type3, uint Value3, uint Type4, uint Value4)
        {
                    this.Pid = Pid;
                    this.Type1 = Type1;
                    this.Value1 = Value1;
                    this.Type2 = Type2;
                    this.Value2 = Value2;
                    this.Type3 = Type3;
                    this.Value3 = Value3;
                    this.Type4 = Type4;
                    this.Value4 = Value4;
        }

        /// <summary>
        /// Nine columns: the Pid followed by four Type/Value pairs.
        /// </summary>
        private static int memberCount = 9;
        /// <summary>
        /// Uses the default string comparer, which is ordinal and case-sensitive, so Pids that
        /// differ only in case or spacing are separate keys.
        /// </summary>
        public static Dictionary<string, QiXunGift> _datas = new Dictionary<string, QiXunGift>();
        /// <summary>
        /// Set at the start of each parse rather than at the end, so a load that throws partway is
        /// not retried.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// Lazily loads the binary file on first read. The text loaders also set loaded.
        /// </summary>
        public static Dictionary<string, QiXunGift> datas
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
                // Does not reset loaded. If the table was never loaded, the next read clears this
                // dictionary and fills it from the binary file.
                _datas = value;
            }
        }

        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader stream = new BinaryReader(ms);
            // Leading Int32 gives a header length whose bytes are skipped. The next Int32 is the
            // record count.
            int fieldLength = stream.ReadInt32();
            for (int i = 0; i < fieldLength; i++)
            {
                stream.ReadByte();
            }
            int recordLength = stream.ReadInt32();
            for (int i = 0; i < recordLength; i++)
            {
                QiXunGift t = new QiXunGift();
                // The Pid is a length-prefixed UTF-8 string followed by eight UInt32 values in
                // declaration order, so records vary in size and must be read strictly in
                // sequence.
                t.Pid = stream.ReadString();
                t.Type1 = stream.ReadUInt32();
                t.Value1 = stream.ReadUInt32();
                t.Type2 = stream.ReadUInt32();
                t.Value2 = stream.ReadUInt32();
                t.Type3 = stream.ReadUInt32();
                t.Value3 = stream.ReadUInt32();
                t.Type4 = stream.ReadUInt32();
                t.Value4 = stream.ReadUInt32();
                // A repeated Pid throws after earlier records were already added.
                if (_datas.ContainsKey(t.Pid))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.Pid);
                }
                _datas.Add(t.Pid, t);
            }
            stream.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            loaded = true;
            string str = data;
            string[] rows = str.Split('\n');
            // Starts at index 2, skipping two header rows. The index is the row number used in
            // error messages.
            for (int i = 2; i < rows.Length; i++)
            {
                string row = rows[i];

                //Android 上读取txt文件后包含\r
                row = row.Replace("\r", string.Empty);

                if (string.IsNullOrEmpty(row)) continue;
                string[] fields = row.Split('\t');
                // Exactly eight tabs are required; a ninth tab or a missing pair throws before
                // parsing.
                if (fields.Length != memberCount)
                {
                    Debug.LogError("QiXunGift严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("QiXunGift严重错误，表头和表数据长度不一样");
                }
                QiXunGift t = new QiXunGift();
                // The Pid is copied as it is, with no trimming or validation, so a trailing space
                // makes a distinct key.
                t.Pid = fields[0];
                // Each Type and Value must be a non-negative whole number that fits in a uint. For
                // example, the row g1\t1\t100\t2\t50\t0\t0\t0\t0 gives Pid g1 with pairs (1,100),
                // (2,50), (0,0) and (0,0).
                if (!uint.TryParse(fields[1], out t.Type1))
                {
                    throw new ArgumentException("数据有误:" + fields[1] + " to uint 第" + i + "行,第1列");
                }
                if (!uint.TryParse(fields[2], out t.Value1))
                {
                    throw new ArgumentException("数据有误:" + fields[2] + " to uint 第" + i + "行,第2列");
                }
                if (!uint.TryParse(fields[3], out t.Type2))
                {
                    throw new ArgumentException("数据有误:" + fields[3] + " to uint 第" + i + "行,第3列");
                }
                if (!uint.TryParse(fields[4], out t.Value2))
                {
                    throw new ArgumentException("数据有误:" + fields[4] + " to uint 第" + i + "行,第4列");
                }
                if (!uint.TryParse(fields[5], out t.Type3))
                {
                    throw new ArgumentException("数据有误:" + fields[5] + " to uint 第" + i + "行,第5列");
                }
                if (!uint.TryParse(fields[6], out t.Value3))
                {
                    throw new ArgumentException("数据有误:" + fields[6] + " to uint 第" + i + "行,第6列");
                }
                if (!uint.TryParse(fields[7], out t.Type4))
                {
                    throw new ArgumentException("数据有误:" + fields[7] + " to uint 第" + i + "行,第7列");
                }
                if (!uint.TryParse(fields[8], out t.Value4))
                {
                    throw new ArgumentException("数据有误:" + fields[8] + " to uint 第" + i + "行,第8列");
                }
                if (_datas.ContainsKey(t.Pid))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.Pid);
                }
                _datas.Add(t.Pid, t);
            }
        }

        public static void LoadFromResources()
        {
            QiXunGift.Clear();
            string filename = string.Empty;
            TextAsset textAsset = null;
            // Region 6 uses the base folder, and others use a numbered folder; region 5, for
            // example, gives Localization/Table_5/QiXunGift.csv.
            if (SysEnv.region == 6)
            {
                filename = "Table/QiXunGift.csv";
            }
            else
            {
                filename = "Localization/Table_" + SysEnv.region + "/QiXunGift.csv";
            }
            textAsset = ResManager.Load2(filename) as TextAsset;
            // A missing or empty asset is logged, and the already-cleared table is left empty.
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
            QiXunGift.Clear();
            // loaded becomes true before the asset is checked, so a missing binary file means
            // later reads see an empty table without reloading.
            loaded = true;
            string filename = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == 6)
            {
                filename = "TableBin/QiXunGift.bytes";
            }
            else
            {
                filename = "Localization/TableBin_" + SysEnv.region + "/QiXunGift.bytes";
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
        /// Exceptions are only logged. Clear runs first, so a repeat call does not fail on
        /// duplicate Pids.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string filename = "Table/QiXunGift.csv";
                // The file is read before Clear, so a read failure keeps the previous rows.
                string content = FileUtils.ReadStringFromStreaming(filename);
                Clear();
                LoadFromString(content);
            }
            catch (Exception exception)
            {
                Debug.LogError(string.Format("表QiXunGift数据有误! ({0})", exception.Message));
            }
        }

        public static void UnLoad()
        {
            QiXunGift.Clear();
            // Clearing plus resetting loaded makes the next lookup load the binary file again.
            loaded = false;
        }

        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(string Pid)
        {
            // Reads through datas, so it may trigger the first load. A null Pid makes the
            // dictionary throw ArgumentNullException.
            return datas.ContainsKey(Pid);
        }

        public static QiXunGift Get(string Pid)
        {
            // A Pid not in the table throws KeyNotFoundException from the indexer; check Contains
            // first when unsure.
            return datas[Pid];
        }

        /// <summary>
        /// Each GetTypeN and GetValueN accessor goes through Get, so it loads lazily and throws on
        /// an unknown Pid in the same way.
        /// </summary>
        public static uint GetType1(string Pid)
        {
            return Get(Pid).Type1;
        }

        public static uint GetValue1(string Pid)
        {
            return Get(Pid).Value1;
        }

        public static uint GetType2(string Pid)
        {
            return Get(Pid).Type2;
        }

        public static uint GetValue2(string Pid)
        {
            return Get(Pid).Value2;
        }

        public static uint GetType3(string Pid)
        {
            return Get(Pid).Type3;
        }

        public static uint GetValue3(string Pid)
        {
            return Get(Pid).Value3;
        }

        public static uint GetType4(string Pid)
        {
            return Get(Pid).Type4;
        }

        public static uint GetValue4(string Pid)
        {
            return Get(Pid).Value4;
        }
    }
}
