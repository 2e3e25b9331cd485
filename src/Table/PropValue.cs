/*
 * Keeps a static table whose records hold only a ushort PropID, which is also the key, so the
 * dictionary works as a set of known IDs checked through Contains. The first read of datas or
 * either lookup loads the binary resource. LoadFromResources and LoadFromStreaming fill it from
 * one-column text instead. Each loader clears the dictionary first, and both parsers throw on a
 * repeated PropID.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class PropValue
    {
        public ushort PropID;

        public PropValue()
        {
        }

        public PropValue(ushort PropID)
        {
                    this.PropID = PropID;
        }

        /// <summary>
        /// A text row must have exactly one column, so any tab in a data row fails the check below.
        /// </summary>
        private static int memberCount = 1;
        public static Dictionary<ushort, PropValue> _datas = new Dictionary<ushort, PropValue>();
        /// <summary>
        /// Set at the start of each parse, so a failed load is not retried automatically.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// The first access loads the binary file. Text-only loads also set loaded, so the first
        /// access then keeps their rows.
        /// </summary>
        public static Dictionary<ushort, PropValue> datas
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
                // Leaves loaded untouched, so an unloaded table still clears and reloads the
                // assigned dictionary on the next read.
                _datas = value;
            }
        }

        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader stream = new BinaryReader(ms);
            // Skips a header of the given byte count, then reads the Int32 record count.
            int fieldLength = stream.ReadInt32();
            for (int i = 0; i < fieldLength; i++)
            {
                stream.ReadByte();
            }
            int recordLength = stream.ReadInt32();
            for (int i = 0; i < recordLength; i++)
            {
                PropValue t = new PropValue();
                // Each record is a single little-endian UInt16, two bytes.
                t.PropID = stream.ReadUInt16();
                if (_datas.ContainsKey(t.PropID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.PropID);
                }
                _datas.Add(t.PropID, t);
            }
            stream.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            loaded = true;
            string str = data;
            string[] rows = str.Split('\n');
            // The first two rows are headers. Data row indices start at 2 and appear in error
            // messages.
            for (int i = 2; i < rows.Length; i++)
            {
                string row = rows[i];

                //Android 上读取txt文件后包含\r
                row = row.Replace("\r", string.Empty);

                if (string.IsNullOrEmpty(row)) continue;
                string[] fields = row.Split('\t');
                // One column per row, so a row like 12\t5 has two fields and throws.
                if (fields.Length != memberCount)
                {
                    Debug.LogError("PropValue严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("PropValue严重错误，表头和表数据长度不一样");
                }
                PropValue t = new PropValue();
                // PropID must fit in 0 to 65535; 65536 or a negative number throws.
                if (!ushort.TryParse(fields[0], out t.PropID))
                {
                    throw new ArgumentException("数据有误:" + fields[0] + " to ushort 第" + i + "行,第0列");
                }
                if (_datas.ContainsKey(t.PropID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.PropID);
                }
                _datas.Add(t.PropID, t);
            }
        }

        public static void LoadFromResources()
        {
            PropValue.Clear();
            string filename = string.Empty;
            TextAsset textAsset = null;
            // Region 6 reads the base folder, and others read a numbered one; region 4, for
            // example, gives Localization/Table_4/PropValue.csv.
            if (SysEnv.region == 6)
            {
                filename = "Table/PropValue.csv";
            }
            else
            {
                filename = "Localization/Table_" + SysEnv.region + "/PropValue.csv";
            }
            textAsset = ResManager.Load2(filename) as TextAsset;
            // Returns after logging, leaving an empty table.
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
            PropValue.Clear();
            // Set before the asset check, so a missing file leaves an empty table that is not
            // reloaded on later reads.
            loaded = true;
            string filename = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == 6)
            {
                filename = "TableBin/PropValue.bytes";
            }
            else
            {
                filename = "Localization/TableBin_" + SysEnv.region + "/PropValue.bytes";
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
        /// Failures are logged, not thrown, and may leave a partial table. It clears first.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string filename = "Table/PropValue.csv";
                // Read before Clear, so a failed read keeps the existing IDs.
                string content = FileUtils.ReadStringFromStreaming(filename);
                Clear();
                LoadFromString(content);
            }
            catch (Exception exception)
            {
                Debug.LogError(string.Format("表PropValue数据有误! ({0})", exception.Message));
            }
        }

        public static void UnLoad()
        {
            PropValue.Clear();
            // The next lookup reloads from the binary file.
            loaded = false;
        }

        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(ushort PropID)
        {
            return datas.ContainsKey(PropID);
        }

        public static PropValue Get(ushort PropID)
        {
            // A PropID that is not in the table throws KeyNotFoundException; Contains avoids this.
            return datas[PropID];
        }
    }
}
