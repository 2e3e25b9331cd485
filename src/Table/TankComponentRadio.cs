/*
 * Holds radio component rows in a static dictionary keyed by ID. The first read of datas, directly
 * or through Contains, Get or a field getter, fills it from a region-dependent binary asset. The
 * text loaders replace the rows and also set loaded, so the lazy binary load stays off until
 * UnLoad clears both. Both parsers append without clearing, so the public load methods clear
 * first.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class TankComponentRadio
    {
        public uint ID;
        public uint Dev;
        public uint Price;
        public uint Level;
        public string Name;
        public uint RadioDistance;
        public uint Weight;

        public TankComponentRadio()
        {
        }

        public TankComponentRadio(uint ID, uint Dev, uint Price, uint Level, string Name, uint RadioDistance, uint Weight)
        {
            this.ID = ID;
            this.Dev = Dev;
            this.Price = Price;
            this.Level = Level;
            this.Name = Name;
            this.RadioDistance = RadioDistance;
            this.Weight = Weight;
        }

        //表长度
        private static int memberCount = 7;
        /// <summary>
        /// The parsers add to this field directly, which keeps them from triggering the lazy load
        /// in datas.
        /// </summary>
        public static Dictionary<uint, TankComponentRadio> _datas = new Dictionary<uint, TankComponentRadio>();
        /// <summary>
        /// Becomes true before any row is parsed by either load path, so a failed or empty load
        /// still counts as loaded until UnLoad.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// Lazy binary load on the first read. The text path sets loaded too, so text-loaded
        /// data is kept on the next read.
        /// </summary>
        public static Dictionary<uint, TankComponentRadio> datas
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
        /// Reads little-endian data: an Int32 count of header bytes, which are skipped, then an
        /// Int32 row count. Each row is four UInt32 values, a length-prefixed Name string and two
        /// UInt32 values, in field order. Too few bytes throws EndOfStreamException.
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
                TankComponentRadio data = new TankComponentRadio();
                data.ID = reader.ReadUInt32();
                data.Dev = reader.ReadUInt32();
                data.Price = reader.ReadUInt32();
                data.Level = reader.ReadUInt32();
                data.Name = reader.ReadString();
                data.RadioDistance = reader.ReadUInt32();
                data.Weight = reader.ReadUInt32();

                // A repeated ID throws, with the earlier rows already stored.
                if (_datas.ContainsKey(data.ID))
                    throw new System.ArgumentException("数据有误,主键重复:" + data.ID);
                _datas.Add(data.ID, data);
            }
            reader.Close();
            ms.Close();
        }

        /// <summary>
        /// Does not clear _datas, and sets loaded first, so a throw midway keeps loaded true and
        /// the rows added so far.
        /// </summary>
        public static void LoadFromString(string data)
        {
            loaded = true;
            string _data = data;
            string[] lines = _data.Split('\n');

            // The first two lines are headers. The row index in error messages counts from 0, so
            // the third line reports 2.
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                // Removing '\r' makes CRLF text parse like LF, and blank lines are skipped.
                line = line.Replace("\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;

                string[] words = line.Split('\t');

                // Exactly 7 cells are required: 6 tabs, even around empty cells. A trailing tab
                // makes 8 and throws.
                if (words.Length != memberCount)
                {
                    Debug.LogError("TankComponentRadio严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("TankComponentRadio严重错误，表头和表数据长度不一样");
                }
                TankComponentRadio newData = new TankComponentRadio();
                // Blank text, a minus sign or anything above 4294967295 fails TryParse and throws
                // with its zero-based column.
                if (!uint.TryParse(words[0], out newData.ID))
                    throw new System.ArgumentException("数据有误:" + words[0] + " to uint " + "第" + i + "行" + ",第" + 0 + "列");
                if (!uint.TryParse(words[1], out newData.Dev))
                    throw new System.ArgumentException("数据有误:" + words[1] + " to uint " + "第" + i + "行" + ",第" + 1 + "列");
                if (!uint.TryParse(words[2], out newData.Price))
                    throw new System.ArgumentException("数据有误:" + words[2] + " to uint " + "第" + i + "行" + ",第" + 2 + "列");
                if (!uint.TryParse(words[3], out newData.Level))
                    throw new System.ArgumentException("数据有误:" + words[3] + " to uint " + "第" + i + "行" + ",第" + 3 + "列");
                newData.Name = words[4];
                if (!uint.TryParse(words[5], out newData.RadioDistance))
                    throw new System.ArgumentException("数据有误:" + words[5] + " to uint " + "第" + i + "行" + ",第" + 5 + "列");
                if (!uint.TryParse(words[6], out newData.Weight))
                    throw new System.ArgumentException("数据有误:" + words[6] + " to uint " + "第" + i + "行" + ",第" + 6 + "列");
                if (_datas.ContainsKey(newData.ID))
                    throw new System.ArgumentException("数据有误,主键重复:" + newData.ID);

                _datas.Add(newData.ID, newData);
            }
        }

        /// <summary>
        /// Region 6 reads Table/TankComponentRadio.csv, while region 4, for example, reads
        /// Localization/Table_4/TankComponentRadio.csv. If the asset is missing or empty it only
        /// logs, leaving the table cleared and loaded unchanged.
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;

            if (SysEnv.region == 6)
                path = "Table/TankComponentRadio.csv";
            else
                path = "Localization/Table_" + (int)SysEnv.region + "/TankComponentRadio.csv";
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
        /// Uses the same region rule for the TableBin .bytes asset. loaded is set before the fetch,
        /// so a missing asset leaves an empty table with no retry until UnLoad.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            string path = string.Empty;

            if (SysEnv.region == 6)
                path = "TableBin/TankComponentRadio.bytes";
            else
                path = "Localization/TableBin_" + (int)SysEnv.region + "/TankComponentRadio.bytes";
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
        /// Ignores the region. Clear runs only after the text is read, and any exception is logged
        /// rather than rethrown, which can leave a partly filled table.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string path = "Table/TankComponentRadio.csv";
                string tempText = FileUtils.ReadStringFromStreaming(path);

                Clear();
                LoadFromString(tempText);
            }
            catch (System.Exception e)
            {
                Debug.LogError(string.Format("表TankComponentRadio数据有误! ({0})", e.Message));
            }
        }

        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        /// <summary>
        /// Empties the existing dictionary in place and leaves loaded as it is.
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
        /// An absent ID throws KeyNotFoundException, so call Contains first when unsure.
        /// </summary>
        public static TankComponentRadio Get(uint ID)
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
        public static uint GetRadioDistance(uint ID)
        {
            return Get(ID).RadioDistance;
        }
        public static uint GetWeight(uint ID)
        {
            return Get(ID).Weight;
        }

        /// <summary>
        /// Makes a shallow copy, but the fields are only uint and string, so edits to the copy do
        /// not change the stored row.
        /// </summary>
        public TankComponentRadio Clone()
        {
            return (TankComponentRadio)this.MemberwiseClone();
        }



    }
}
