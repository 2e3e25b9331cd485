/*
 * Keeps a static table of recharge rows keyed by a uint ID. Each row holds a price string, uint
 * Gold and ExtraGold amounts, and separate Android and iOS product-id strings. Rows come from a
 * region-specific binary or tab-separated asset into the shared static map _datas, and reading
 * datas loads the binary form once unless a load has already set loaded. Each Get accessor reads
 * one field of the row for an ID through Get, so an unknown ID throws rather than giving a
 * default.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class Recharge
    {
        public uint ID;
        /// <summary>
        /// Kept as text; no loader parses or validates it.
        /// </summary>
        public string Price;
        public uint Gold;
        public uint ExtraGold;
        public string IAPIDAndroid;
        public string IAPIDIOS;

        public Recharge()
        {
        }

        public Recharge(uint ID, string Price, uint Gold, uint ExtraGold, string IAPIDAndroid, string IAPIDIOS)
        {
            this.ID = ID;
            this.Price = Price;
            this.Gold = Gold;
            this.ExtraGold = ExtraGold;
            this.IAPIDAndroid = IAPIDAndroid;
            this.IAPIDIOS = IAPIDIOS;
        }

        /// <summary>
        /// Must match the six fields; a text row with any other tab-split count is rejected.
        /// </summary>
        static int memberCount = 6;
        public static Dictionary<uint, Recharge> _datas = new Dictionary<uint, Recharge>();
        /// <summary>
        /// The first read loads the binary table. Text loads also set loaded, so a later read
        /// keeps their rows.
        /// </summary>
        public static Dictionary<uint, Recharge> datas
        {
            get
            {
                // Clear leaves loaded true. After it, this returns an empty map and Get throws for
                // every ID. UnLoad resets loaded, so the next read reloads.
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return _datas;
            }
            set { _datas = value; }
        }

        public static bool loaded = false;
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
                var p = new Recharge();

                // Fields are read in declaration order: ID, Price, Gold, ExtraGold, IAPIDAndroid,
                // IAPIDIOS. Uints are four little-endian bytes and strings are length-prefixed, so
                // the .bytes file must be written in exactly this order.
                p.ID = br.ReadUInt32();
                p.Price = br.ReadString();
                p.Gold = br.ReadUInt32();
                p.ExtraGold = br.ReadUInt32();
                p.IAPIDAndroid = br.ReadString();
                p.IAPIDIOS = br.ReadString();
                if (_datas.ContainsKey(p.ID))
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + p.ID);
                }
                _datas.Add(p.ID, p);
            }
            br.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            // Set first, so a throw on a later row still leaves loaded true along with the rows
            // before it.
            loaded = true;
            var allData = data;
            var lines = allData.Split('\n');
    
            for (int i = 2; i < lines.Length; i++)
            {
                var line = lines[i];
                line = line.Replace("\r", string.Empty);
    
                if (string.IsNullOrEmpty(line))
                    continue;
    
                string[] parts = line.Split('\t');
   
                // A row with an empty IAPIDIOS still passes, because 5, 0.99, 100, 0, idA and an
                // empty string make six parts; an empty string is stored.
                if (parts.Length != memberCount)
                {
                    Debug.LogError("Recharge严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("Recharge严重错误，表头和表数据长度不一样");
                }
    
                var p = new Recharge();
                if (!uint.TryParse(parts[0], out p.ID))
                {
                    throw new System.ArgumentException("数据有误:" + parts[0] + " to uint" + " 第" + i + "行,第0列");
                }
                
                p.Price = parts[1];
                
                // Gold and ExtraGold must be non-negative whole numbers within uint range; -5 or
                // 1.5 fails TryParse and throws, naming column 2 or 3.
                if (!uint.TryParse(parts[2], out p.Gold))
                {
                    throw new System.ArgumentException("数据有误:" + parts[2] + " to uint" + " 第" + i + "行,第2列");
                }
                
                if (!uint.TryParse(parts[3], out p.ExtraGold))
                {
                    throw new System.ArgumentException("数据有误:" + parts[3] + " to uint" + " 第" + i + "行,第3列");
                }
                
                p.IAPIDAndroid = parts[4];
                
                p.IAPIDIOS = parts[5];
                
                // The duplicate check runs after all columns parse, so a row with a bad number
                // throws for that column before its key is checked.
                if (_datas.ContainsKey(p.ID))
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + p.ID);
                }
                _datas.Add(p.ID, p);
            }
        }

        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "Table/Recharge.csv";
            }
            else
            {
                // Non-Mainland regions read Localization/Table_ plus the region enum name, while
                // Mainland reads Table/Recharge.csv. A missing or empty asset logs and leaves the
                // map empty without touching loaded.
                path = "Localization/Table_" + SysEnv.region + "/Recharge.csv";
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
            // Set before the asset lookup, so datas does not retry a failed binary load until
            // UnLoad.
            loaded = true;
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "TableBin/Recharge.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/Recharge.bytes";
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
            try
            {
                string path = "Table/Recharge.csv";
                string data = FileUtils.ReadStringFromStreaming(path);
                // Runs only after ReadStringFromStreaming returns, so a failed read keeps the
                // current rows, and any exception is only logged.
                Clear();
                LoadFromString(data);
            }
            catch(System.Exception e)
            {
                Debug.LogError(string.Format("表Recharge数据有误! ({0})", e.Message));
            }
        }

        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(uint ID)
        {
            // Goes through datas, so it may trigger the first binary load.
            return datas.ContainsKey(ID);
        }

        public static Recharge Get(uint ID)
        {
            // The indexer throws KeyNotFoundException for an ID with no row.
            return datas[ID];
        }

        public static string GetPrice(uint ID)
        {
            return Get(ID).Price;
        }

        /// <summary>
        /// Gold and ExtraGold are returned separately; nothing here adds them together.
        /// </summary>
        public static uint GetGold(uint ID)
        {
            return Get(ID).Gold;
        }

        public static uint GetExtraGold(uint ID)
        {
            return Get(ID).ExtraGold;
        }

        /// <summary>
        /// Each platform id accessor returns the stored string, which is empty if that column was
        /// empty.
        /// </summary>
        public static string GetIAPIDAndroid(uint ID)
        {
            return Get(ID).IAPIDAndroid;
        }

        public static string GetIAPIDIOS(uint ID)
        {
            return Get(ID).IAPIDIOS;
        }
    }
}
