/*
 * Keeps a static table that maps a ushort RandIn key to a ushort RandValueRT, filled from a
 * region-specific binary or tab-separated text asset. All rows sit in the shared map _datas. The
 * loaded flag decides whether the datas getter starts a binary load, and Contains, Get and
 * GetRandValueRT all read through that getter. The two parsers only append rows.
 * LoadFromResources, LoadBinFromResources and LoadFromStreaming call Clear first, so calling a
 * parser directly adds to the rows already present and throws on a repeated key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class RandValue
    {
        public ushort RandIn;
        public ushort RandValueRT;

        public RandValue()
        {
        }

        public RandValue(ushort RandIn, ushort RandValueRT)
        {
            this.RandIn = RandIn;
            this.RandValueRT = RandValueRT;
        }

        static int memberCount = 2;
        public static Dictionary<ushort, RandValue> _datas = new Dictionary<ushort, RandValue>();
        /// <summary>
        /// The first read loads the binary table. Text loads also set loaded, so reading this
        /// after LoadFromResources or LoadFromStreaming keeps those rows and does not reload from
        /// the binary file.
        /// </summary>
        public static Dictionary<ushort, RandValue> datas
        {
            get
            {
                // Clear leaves loaded true. After it, this returns an empty map and does not
                // reload. UnLoad resets loaded, so the next read reloads.
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return _datas;
            }
            set { _datas = value; }
        }

        public static bool loaded = false;
        /// <summary>
        /// Layout read here: an Int32 length and that many bytes, which are skipped, then an Int32
        /// row count, then two little-endian UInt16 values per row with RandIn first. A short
        /// buffer makes BinaryReader throw, and rows read before any throw stay in the map.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);
            System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
            var localNum = br.ReadInt32();
            for (var i = 0; i < localNum; i++)
            {
                br.ReadByte();
            }

            var num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                var p = new RandValue();

                p.RandIn = br.ReadUInt16();
                p.RandValueRT = br.ReadUInt16();
                if (_datas.ContainsKey(p.RandIn))
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + p.RandIn);
                }
                _datas.Add(p.RandIn, p);
            }
            br.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            // Set before parsing, so loaded stays true even when a later row throws and leaves the
            // map partly filled.
            loaded = true;
            var allData = data;
            var lines = allData.Split('\n');
    
            // The first two lines are headers, so in a three-line file only index 2 becomes a row;
            // i is the index reported in error messages.
            for (int i = 2; i < lines.Length; i++)
            {
                var line = lines[i];
                line = line.Replace("\r", string.Empty);
    
                // This also drops the empty piece left after a trailing newline.
                if (string.IsNullOrEmpty(line))
                    continue;
    
                string[] parts = line.Split('\t');
   
                if (parts.Length != memberCount)
                {
                    Debug.LogError("RandValue严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("RandValue严重错误，表头和表数据长度不一样");
                }
    
                var p = new RandValue();
                // ushort.TryParse rejects text outside 0 to 65535, so a value such as 70000 throws
                // with column 0 in the message.
                if (!ushort.TryParse(parts[0], out p.RandIn))
                {
                    throw new System.ArgumentException("数据有误:" + parts[0] + " to ushort" + " 第" + i + "行,第0列");
                }
                
                if (!ushort.TryParse(parts[1], out p.RandValueRT))
                {
                    throw new System.ArgumentException("数据有误:" + parts[1] + " to ushort" + " 第" + i + "行,第1列");
                }
                
                if (_datas.ContainsKey(p.RandIn))
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + p.RandIn);
                }
                _datas.Add(p.RandIn, p);
            }
        }

        /// <summary>
        /// Mainland reads Table/RandValue.csv, and any other region reads Localization/Table_ plus
        /// the region enum name plus /RandValue.csv. A missing asset or empty text only logs and
        /// returns, leaving the map empty and loaded as it was. If loaded was false, the next read
        /// of datas then falls back to the binary table.
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "Table/RandValue.csv";
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/RandValue.csv";
            }
            textAsset = ResManager.Load2(path) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            var data = textAsset.text;
            if (string.IsNullOrEmpty(data))
            {
                Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromString(data);
        }

        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "TableBin/RandValue.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/RandValue.bytes";
            }
            textAsset = ResManager.Load2(path) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            var data = textAsset.bytes;
            if (data == null || data.Length == 0)
            {
                Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromBinanry(data);
        }

        public static void LoadFromStreaming()
        {
            // The file is read before Clear, so a read failure keeps the current rows. A parse
            // failure after Clear keeps only the rows above the bad line, and the exception is
            // logged, not rethrown.
            try
            {
                string path = "Table/RandValue.csv";
                string data = FileUtils.ReadStringFromStreaming(path);
                Clear();
                LoadFromString(data);
            }
            catch(System.Exception e)
            {
                Debug.LogError(string.Format("表RandValue数据有误! ({0})", e.Message));
            }
        }

        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        public static void Clear()
        {
            // The null check covers the public datas setter storing null.
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(ushort RandIn)
        {
            return datas.ContainsKey(RandIn);
        }

        public static RandValue Get(ushort RandIn)
        {
            // The indexer throws KeyNotFoundException for an absent key; Contains tests a key
            // without throwing.
            return datas[RandIn];
        }

        public static ushort GetRandValueRT(ushort RandIn)
        {
            return Get(RandIn).RandValueRT;
        }
    }
}
