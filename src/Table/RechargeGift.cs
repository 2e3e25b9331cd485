/*
 * Holds one row of a gift table, plus a static cache of all rows keyed by ID. The cache is filled
 * from a binary asset, a tab-separated text asset or a streaming-assets file. Reading datas, or
 * any static getter that goes through Get, loads the binary asset on first use while loaded is
 * false. The text loaders set loaded themselves, so that first-use load does not replace their
 * rows. Every loader appends to the shared _datas and throws on a repeated ID, so the resource and
 * streaming entry points call Clear first. Instance helpers turn the five Type/Value slots into
 * GiftItem pairs and display strings.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Table
{
    /// <summary>
    /// Instances are plain rows with public fields. The static members hold one table shared by
    /// every caller, so a reload replaces the rows that all callers see.
    /// </summary>
    public class RechargeGift
    {

        public uint               ID                                                ;
        public string             Name                                              ;
        public string             TimeLimit                                         ;
        public string             Icon                                              ;
        public string             Desc                                              ;
        public uint               ShowInStore                                       ;
        public string             Price                                             ;
        /// <summary>
        /// TypeN pairs with ValueN by number. A type of 0 marks an unused slot for GetItems and
        /// GetAllItems, and type 100 gets separate handling there and in the description methods
        /// below.
        /// </summary>
        public uint               Type1                                             ;
        public uint               Value1                                            ;
        public uint               Type2                                             ;
        public uint               Value2                                            ;
        public uint               Type3                                             ;
        public uint               Value3                                            ;
        public uint               Type4                                             ;
        public uint               Value4                                            ;
        public uint               Type5                                             ;
        public uint               Value5                                            ;
        public uint               Discount                                          ;
        public string             IAPIDIOS                                          ;
        public string             IAPIDAndroid                                      ;
        /// <summary>
        /// The loaders use this constructor and then fill the fields one at a time.
        /// </summary>
        public RechargeGift()
        {}
        /// <summary>
        /// The parameters follow the same order as the text columns and the binary record layout
        /// read below.
        /// </summary>
        public RechargeGift(        uint             ID                 ,
                                    string           Name               ,
                                    string           TimeLimit          ,
                                    string           Icon               ,
                                    string           Desc               ,
                                    uint             ShowInStore        ,
                                    string           Price              ,
                                    uint             Type1              ,
                                    uint             Value1             ,
                                    uint             Type2              ,
                                    uint             Value2             ,
                                    uint             Type3              ,
                                    uint             Value3             ,
                                    uint             Type4              ,
                                    uint             Value4             ,
                                    uint             Type5              ,
                                    uint             Value5             ,
                                    uint             Discount           ,
                                    string           IAPIDIOS           ,
                                    string           IAPIDAndroid       )
        {
            this.ID                                     = ID                                          ;
            this.Name                                   = Name                                        ;
            this.TimeLimit                              = TimeLimit                                   ;
            this.Icon                                   = Icon                                        ;
            this.Desc                                   = Desc                                        ;
            this.ShowInStore                            = ShowInStore                                 ;
            this.Price                                  = Price                                       ;
            this.Type1                                  = Type1                                       ;
            this.Value1                                 = Value1                                      ;
            this.Type2                                  = Type2                                       ;
            this.Value2                                 = Value2                                      ;
            this.Type3                                  = Type3                                       ;
            this.Value3                                 = Value3                                      ;
            this.Type4                                  = Type4                                       ;
            this.Value4                                 = Value4                                      ;
            this.Type5                                  = Type5                                       ;
            this.Value5                                 = Value5                                      ;
            this.Discount                               = Discount                                    ;
            this.IAPIDIOS                               = IAPIDIOS                                    ;
            this.IAPIDAndroid                           = IAPIDAndroid                                ;
        }

        /// <summary>
        /// This is the exact number of tab-separated cells each text row must have. It must match
        /// the number of fields parsed in LoadFromString, so adding a column means changing this
        /// count and both loaders together.
        /// </summary>
        static int memberCount = 20;

        /// <summary>
        /// The dictionary is public, so code that writes to it directly skips both the first-use
        /// load and the duplicate-ID check.
        /// </summary>
        public static Dictionary<uint,RechargeGift> _datas = new Dictionary<uint, RechargeGift>();
        /// <summary>
        /// Every loader sets this to true. UnLoad is the only member here that sets it back to
        /// false.
        /// </summary>
        public static bool loaded = false;

        public static Dictionary<uint,RechargeGift> datas {
            get {
                // With loaded false, this read clears the table and loads the binary asset. After
                // a text load, loaded is already true, so those rows are returned as they are.
                if (!loaded) {
                    LoadBinFromResources ();
                }
                return _datas;
            }
            set {
                // Assigning replaces the dictionary but does not touch loaded. If loaded is false,
                // the next read clears the assigned dictionary and fills it from the binary asset.
                _datas = value;
            }
        }

        /// <summary>
        /// Reads a little-endian Int32 header length, skips that many bytes, then reads an Int32
        /// record count. Each record's fields follow in declaration order: uint as 4 little-endian
        /// bytes, string as a BinaryReader length-prefixed UTF-8 string. It appends without
        /// clearing. A stream that ends early throws EndOfStreamException and keeps the records
        /// already added.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            //Header: string
            int headerCount = reader.ReadInt32 ();
            for (int i = 0; i < headerCount; i ++) {
                // The header bytes are skipped without being checked, so the field order below has
                // to match the writer exactly.
                reader.ReadByte ();
            }
            //Data: table dataCount
            int dataCount = reader.ReadInt32 ();
            for (int i = 0; i < dataCount; i ++) {

                RechargeGift item = new RechargeGift ();
                item.ID                                                 = reader.ReadUInt32 ();
                item.Name                                               = reader.ReadString ();
                item.TimeLimit                                          = reader.ReadString ();
                item.Icon                                               = reader.ReadString ();
                item.Desc                                               = reader.ReadString ();
                item.ShowInStore                                        = reader.ReadUInt32 ();
                item.Price                                              = reader.ReadString ();
                item.Type1                                              = reader.ReadUInt32 ();
                item.Value1                                             = reader.ReadUInt32 ();
                item.Type2                                              = reader.ReadUInt32 ();
                item.Value2                                             = reader.ReadUInt32 ();
                item.Type3                                              = reader.ReadUInt32 ();
                item.Value3                                             = reader.ReadUInt32 ();
                item.Type4                                              = reader.ReadUInt32 ();
                item.Value4                                             = reader.ReadUInt32 ();
                item.Type5                                              = reader.ReadUInt32 ();
                item.Value5                                             = reader.ReadUInt32 ();
                item.Discount                                           = reader.ReadUInt32 ();
                item.IAPIDIOS                                           = reader.ReadString ();
                item.IAPIDAndroid                                       = reader.ReadString ();
                // A repeated ID throws ArgumentException. Records added before it stay in _datas,
                // and the rest of the stream is not read.
                if(_datas.ContainsKey(item.ID)) 
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + item.ID);
                }
                _datas.Add (item.ID, item);
            }
            // Closing the reader also closes ms, so the second Close does nothing further.
            reader.Close ();
            ms.Close ();
        }

        /// <summary>
        /// Splits the text on '\n', strips '\r', skips blank rows, and requires exactly memberCount
        /// tab-separated cells per row. It does not clear _datas, so callers clear first. A bad row
        /// throws and leaves the earlier rows loaded.
        /// </summary>
        public static void LoadFromString(string data)
        {
            // This is set before parsing, so even when a row throws, later reads of datas return
            // the partial table instead of loading the binary asset.
            loaded = true;
            string text = data;
            string[] rows = text.Split (new char[]{ '\n' });
            for(int i=2;i<rows.Length;++i)//i从2开始，0第0行是字段汉语描述，有时可省略，第1行是字段英文标识，第2行起才是内容
            {
                string row = rows[i];
                // Replace removes every '\r' in the row, not only a trailing one, so a carriage
                // return inside a text cell is dropped too.
                row = row.Replace ("\r", string.Empty);
                // A row made only of tabs is not empty, so it reaches the column check instead of
                // being skipped.
                if(string.IsNullOrEmpty(row))
                    continue;
                string[] columns = row.Split ('\t');
                // With 20 cells a row needs exactly 19 tabs. An empty trailing cell still counts,
                // so a row ending in one extra tab splits into 21 cells and is rejected.
                if (columns.Length != memberCount) {
                    UnityEngine.Debug.LogError ("RechargeGift严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException ("RechargeGift严重错误，表头和表数据长度不一样");
                }

                    RechargeGift item = new RechargeGift ();
                    // uint.TryParse rejects empty cells, decimals, negative values and values
                    // above 4294967295. The message gives i, the zero-based index into rows
                    // including the header rows (the first data row reports 2), and the zero-based
                    // column.
                    if (!uint.TryParse (columns [0], out item.ID)) {
                        throw new System.ArgumentException ("数据有误:" + columns [0] + " to uint" + " 第" + i + "行,第" + 0 + "列");
                    }
                    // Text cells are stored exactly as split, so an empty cell becomes an empty
                    // string, never null.
                    item.Name = columns [1];
                    item.TimeLimit = columns [2];
                    item.Icon = columns [3];
                    item.Desc = columns [4];
                    if (!uint.TryParse (columns [5], out item.ShowInStore)) {
                        throw new System.ArgumentException ("数据有误:" + columns [5] + " to uint" + " 第" + i + "行,第" + 5 + "列");
                    }
                    item.Price = columns [6];
                    if (!uint.TryParse (columns [7], out item.Type1)) {
                        throw new System.ArgumentException ("数据有误:" + columns [7] + " to uint" + " 第" + i + "行,第" + 7 + "列");
                    }
                    if (!uint.TryParse (columns [8], out item.Value1)) {
                        throw new System.ArgumentException ("数据有误:" + columns [8] + " to uint" + " 第" + i + "行,第" + 8 + "列");
                    }
                    if (!uint.TryParse (columns [9], out item.Type2)) {
                        throw new System.ArgumentException ("数据有误:" + columns [9] + " to uint" + " 第" + i + "行,第" + 9 + "列");
                    }
                    if (!uint.TryParse (columns [10], out item.Value2)) {
                        throw new System.ArgumentException ("数据有误:" + columns [10] + " to uint" + " 第" + i + "行,第" + 10 + "列");
                    }
                    if (!uint.TryParse (columns [11], out item.Type3)) {
                        throw new System.ArgumentException ("数据有误:" + columns [11] + " to uint" + " 第" + i + "行,第" + 11 + "列");
                    }
                    if (!uint.TryParse (columns [12], out item.Value3)) {
                        throw new System.ArgumentException ("数据有误:" + columns [12] + " to uint" + " 第" + i + "行,第" + 12 + "列");
                    }
                    if (!uint.TryParse (columns [13], out item.Type4)) {
                        throw new System.ArgumentException ("数据有误:" + columns [13] + " to uint" + " 第" + i + "行,第" + 13 + "列");
                    }
                    if (!uint.TryParse (columns [14], out item.Value4)) {
                        throw new System.ArgumentException ("数据有误:" + columns [14] + " to uint" + " 第" + i + "行,第" + 14 + "列");
                    }
                    if (!uint.TryParse (columns [15], out item.Type5)) {
                        throw new System.ArgumentException ("数据有误:" + columns [15] + " to uint" + " 第" + i + "行,第" + 15 + "列");
                    }
                    if (!uint.TryParse (columns [16], out item.Value5)) {
                        throw new System.ArgumentException ("数据有误:" + columns [16] + " to uint" + " 第" + i + "行,第" + 16 + "列");
                    }
                    if (!uint.TryParse (columns [17], out item.Discount)) {
                        throw new System.ArgumentException ("数据有误:" + columns [17] + " to uint" + " 第" + i + "行,第" + 17 + "列");
                    }
                    item.IAPIDIOS = columns [18];
                    item.IAPIDAndroid = columns [19];
                    // A repeated ID stops the load here with the rows before it already in _datas.
                    if(_datas.ContainsKey(item.ID)) 
                        {
                            throw new System.ArgumentException("数据有误,主键重复:" + item.ID);
                        }
                        _datas.Add (item.ID, item);
                }
        }

        /// <summary>
        /// Region 6 uses the shared Table folder; any other region uses
        /// Localization/Table_&lt;region&gt;. This sets loaded, so the next read of datas keeps
        /// the text rows instead of loading the binary table.
        /// </summary>
        public static void LoadFromResources()
        {
            // Clearing happens before the lookup, so a missing or empty asset leaves the table
            // empty. Those early returns do not set loaded, so with loaded false a later read of
            // datas falls back to the binary asset.
            Clear ();
            string fileName                                = string.Empty;
            UnityEngine.TextAsset textAsset                = null;
            if (SysEnv.region == 6) {
                fileName                                   = "Table/RechargeGift.csv";
            } else {
                fileName                                   = "Localization/Table_" + SysEnv.region + "/RechargeGift.csv";
            }
            // The cast yields null both when Load2 returns null and when it returns an asset that
            // is not a TextAsset; either case is logged as missing.
            textAsset                                      = ResManager.Load2(fileName) as UnityEngine.TextAsset;
            if (textAsset == null) {
                UnityEngine.Debug.LogError(fileName + " 不存在！！！！");
                return;
            }
            string text                                    = textAsset.text;
            if(string.IsNullOrEmpty(text))
            {
                UnityEngine.Debug.LogError(fileName + " 没有内容");
                return;
            }
            LoadFromString (text);
        }

        /// <summary>
        /// Region 6 reads TableBin/RechargeGift.bytes; any other region reads
        /// Localization/TableBin_&lt;region&gt;/RechargeGift.bytes. For example, region 3 gives
        /// Localization/TableBin_3/RechargeGift.bytes.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear ();
            // loaded is set before the lookup. If the asset is missing or empty, datas keeps
            // returning the empty table without trying again until UnLoad resets the flag.
            loaded = true;
            string fileName                                = string.Empty;
            UnityEngine.TextAsset textAsset                = null;
            if (SysEnv.region == 6) {
                fileName                                   = "TableBin/RechargeGift.bytes";
            } else {
                fileName                                   = "Localization/TableBin_" + SysEnv.region + "/RechargeGift.bytes";
            }
            textAsset                                      = ResManager.Load2(fileName) as UnityEngine.TextAsset;
            if (textAsset == null) {
                UnityEngine.Debug.LogError(fileName + " 不存在！！！！");
                return;
            }
            byte[] bytes                                   = textAsset.bytes;
            if(bytes == null || bytes.Length == 0) {
                UnityEngine.Debug.LogError(fileName + " 没有内容");
                return;
            }
            LoadFromBinanry (bytes);
        }

        /// <summary>
        /// Always reads the shared Table path, whatever SysEnv.region is. The file is read before
        /// Clear, so a read failure keeps the current rows, while a parse failure after Clear keeps
        /// only the rows parsed so far. Every exception is logged and not rethrown, so callers are
        /// not told the load failed.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try {
            string fileName = "Table/RechargeGift.csv";
            string text = FileUtils.ReadStringFromStreaming(fileName);
            Clear();
            LoadFromString(text);
            } catch (System.Exception e) {
                UnityEngine.Debug.LogError (string.Format ("表RechargeGift数据有误! ({0})", e.Message));
            }
        }

        /// <summary>
        /// After this, the next read of datas or any getter loads the binary asset again, using
        /// whatever SysEnv.region is at that time.
        /// </summary>
        public static void UnLoad()
        {
            Clear ();
            loaded = false;
        }

        /// <summary>
        /// Empties the dictionary in place and leaves loaded unchanged. If _datas was set to null
        /// through the datas setter, it stays null.
        /// </summary>
        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0) {
                _datas.Clear();
            }
        }

        /// <summary>
        /// Goes through datas, so the first call may trigger the binary load.
        /// </summary>
        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an ID that is not in the table, so check with Contains
        /// when the ID may be absent. Every GetX accessor below calls this, so each one shares that
        /// behavior and the first-use load.
        /// </summary>
        public static RechargeGift Get(uint ID)
        {
            return datas[ID];
        }

        public static string GetName(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Name;
        }

        public static string GetTimeLimit(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.TimeLimit;
        }

        public static string GetIcon(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Icon;
        }

        /// <summary>
        /// Returns the row's Desc field. The two-argument GetDesc further down is a separate
        /// overload that builds reward text from a type and value.
        /// </summary>
        public static string GetDesc(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Desc;
        }

        public static uint GetShowInStore(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.ShowInStore;
        }

        public static string GetPrice(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Price;
        }

        public static uint GetType1(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Type1;
        }

        public static uint GetValue1(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Value1;
        }

        public static uint GetType2(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Type2;
        }

        public static uint GetValue2(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Value2;
        }

        public static uint GetType3(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Type3;
        }

        public static uint GetValue3(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Value3;
        }

        public static uint GetType4(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Type4;
        }

        public static uint GetValue4(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Value4;
        }

        public static uint GetType5(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Type5;
        }

        public static uint GetValue5(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Value5;
        }

        public static uint GetDiscount(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.Discount;
        }

        public static string GetIAPIDIOS(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.IAPIDIOS;
        }

        public static string GetIAPIDAndroid(uint ID)
        {
            RechargeGift item = Get(ID);
            return item.IAPIDAndroid;
        }


        //****custom func
        public List<GiftItem> GetItems()
        {
            // Keeps slot order 1 to 5 and drops slots whose type is 0 or 100, via SafeAddGift.
            // With Type1=100, Value1=50, Type2=3, Value2=10 and the other slots 0, it returns one
            // pair, (3, 10).
            var items = new List<GiftItem>();
            SafeAddGift(items, Type1, Value1);
            SafeAddGift(items, Type2, Value2);
            SafeAddGift(items, Type3, Value3);
            SafeAddGift(items, Type4, Value4);
            SafeAddGift(items, Type5, Value5);
            return items;
        }

        public List<GiftItem> GetAllItems()
        {
            // Unlike GetItems, only type 0 is dropped, so type 100 slots are kept. The same
            // example gives (100, 50) then (3, 10).
            var items = new List<GiftItem>();
            if (Type1 != 0)
            {
                items.Add(new GiftItem { key = Type1, value = Value1 });
            }
            if (Type2 != 0)
            {
                items.Add(new GiftItem { key = Type2, value = Value2 });
            }
            if (Type3 != 0)
            {
                items.Add(new GiftItem { key = Type3, value = Value3 });
            }
            if (Type4 != 0)
            {
                items.Add(new GiftItem { key = Type4, value = Value4 });
            }
            if (Type5 != 0)
            {
                items.Add(new GiftItem { key = Type5, value = Value5 });
            }
            return items;
        }

        /// <summary>
        /// Appends only when type is neither 0 nor 100. value is not checked, so a slot with a real
        /// type and value 0 is still added. The method reads no instance state.
        /// </summary>
        public void SafeAddGift(List<GiftItem> kvs, uint type, uint value)
        {
            switch (type)
            {
                case 0:
                case 100:
                    break;
                default:
                    kvs.Add(new GiftItem { key = type, value = value });
                    break;
            }
        }

        /// <summary>
        /// For type 100 the text is only Common.GetResourceValue(type, value). For any other type
        /// it is Common.GetResourceName(type), then "x", then that value text.
        /// </summary>
        public static string GetDesc(uint type, uint value)
        {
            if (type == 100)
            {
                return Common.GetResourceValue(type, value);
            }
            return Common.GetResourceName(type) + "x" + Common.GetResourceValue(type, value);
        }

        /// <summary>
        /// Built from GetAllItems, so type 100 slots are included. Each type 100 slot adds two
        /// strings: its value text, then Common.GetResourceName(5). Every other slot adds one
        /// string, in the same form as GetDesc(type, value). For slots (100, 50) and (3, 10), the
        /// list has three entries, in slot order.
        /// </summary>
        public List<string> GetGiftDescList()
        {
            var descs = new List<string>();
            var items = GetAllItems();
            foreach (var item in items)
            {
                string desc;
                if (item.key == 100)
                {
                    desc = Common.GetResourceValue(item.key, item.value);
                    descs.Add(desc);
                    desc = Common.GetResourceName(5);
                    descs.Add(desc);
                }
                else
                {
                    desc = Common.GetResourceName(item.key) + "x" + Common.GetResourceValue(item.key, item.value);
                    descs.Add(desc);
                }
            }
            return descs;
        }

        /// <summary>
        /// key holds a slot's TypeN and value holds its ValueN.
        /// </summary>
        public class GiftItem
        {
            public uint key;
            public uint value;
        }

    }
}
