/*
 * Holds one row of a tank table, plus a static cache keyed by ID that uses the same load flow as
 * RechargeGift. The cache is filled from a binary asset, a tab-separated text asset or a
 * streaming-assets file. datas loads the binary asset on first read while loaded is false, and the
 * text loaders set loaded themselves. Every loader appends and throws on a repeated ID, so Clear
 * runs before a reload. Instance helpers add a shallow copy and read the first decimal digit of ID
 * to pick a flag icon name or a two-letter country code.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Table
{
    /// <summary>
    /// The static members hold one table shared by every caller. Instances are plain rows, and the
    /// cached ones can be changed by anyone holding a reference, which is what Clone avoids.
    /// </summary>
    public class Tank
    {

        public uint               ID                                                ;
        public string             Name                                              ;
        public uint               Level                                             ;
        public uint               Type                                              ;
        public uint               GType                                             ;
        public uint               ExpAddRatio                                       ;
        public uint               CoinAddRatio                                      ;
        public string             ModelID                                           ;
        public uint               Price                                             ;
        public uint               GoldPrice                                         ;
        /// <summary>
        /// BodyID is parsed as a number, while GunID through TrackID are kept as text. The binary
        /// and text loaders must keep these types in step.
        /// </summary>
        public uint               BodyID                                            ;
        public string             GunID                                             ;
        public string             TurretID                                          ;
        public string             RadioID                                           ;
        public string             EngineID                                          ;
        public string             TrackID                                           ;
        public uint               Length                                            ;
        public Tank()
        {}
        public Tank(                uint             ID                 ,
                                    string           Name               ,
                                    uint             Level              ,
                                    uint             Type               ,
                                    uint             GType              ,
                                    uint             ExpAddRatio        ,
                                    uint             CoinAddRatio       ,
                                    string           ModelID            ,
                                    uint             Price              ,
                                    uint             GoldPrice          ,
                                    uint             BodyID             ,
                                    string           GunID              ,
                                    string           TurretID           ,
                                    string           RadioID            ,
                                    string           EngineID           ,
                                    string           TrackID            ,
                                    uint             Length             )
        {
            this.ID                                     = ID                                          ;
            this.Name                                   = Name                                        ;
            this.Level                                  = Level                                       ;
            this.Type                                   = Type                                        ;
            this.GType                                  = GType                                       ;
            this.ExpAddRatio                            = ExpAddRatio                                 ;
            this.CoinAddRatio                           = CoinAddRatio                                ;
            this.ModelID                                = ModelID                                     ;
            this.Price                                  = Price                                       ;
            this.GoldPrice                              = GoldPrice                                   ;
            this.BodyID                                 = BodyID                                      ;
            this.GunID                                  = GunID                                       ;
            this.TurretID                               = TurretID                                    ;
            this.RadioID                                = RadioID                                     ;
            this.EngineID                               = EngineID                                    ;
            this.TrackID                                = TrackID                                     ;
            this.Length                                 = Length                                      ;
        }

        /// <summary>
        /// This is the exact cell count a text row must have, and it must equal the number of
        /// fields parsed in LoadFromString. A row therefore carries 16 tabs.
        /// </summary>
        static int memberCount = 17;

        /// <summary>
        /// The dictionary is public, so writing to it directly skips the first-use load and the
        /// duplicate-ID check.
        /// </summary>
        public static Dictionary<uint,Tank> _datas = new Dictionary<uint, Tank>();
        /// <summary>
        /// Every loader sets this to true, and UnLoad alone sets it back to false.
        /// </summary>
        public static bool loaded = false;

        public static Dictionary<uint,Tank> datas {
            get {
                // A read while loaded is false clears the table and loads the binary asset. Rows
                // from an earlier text load are returned as they are, because that load already
                // set loaded.
                if (!loaded) {
                    LoadBinFromResources ();
                }
                return _datas;
            }
            set {
                // Assigning leaves loaded unchanged. If loaded is false, the next read clears this
                // dictionary and refills it from the binary asset.
                _datas = value;
            }
        }

        /// <summary>
        /// Reads a little-endian Int32 header length, skips that many bytes, then reads an Int32
        /// record count. Each record follows in field order: uint as 4 little-endian bytes, string
        /// as length-prefixed UTF-8. It appends without clearing, and a short stream throws
        /// EndOfStreamException with earlier records kept.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            //Header: string
            int headerCount = reader.ReadInt32 ();
            for (int i = 0; i < headerCount; i ++) {
                reader.ReadByte ();
            }
            //Data: table dataCount
            int dataCount = reader.ReadInt32 ();
            for (int i = 0; i < dataCount; i ++) {

                Tank item = new Tank ();
                item.ID                                                 = reader.ReadUInt32 ();
                item.Name                                               = reader.ReadString ();
                item.Level                                              = reader.ReadUInt32 ();
                item.Type                                               = reader.ReadUInt32 ();
                item.GType                                              = reader.ReadUInt32 ();
                item.ExpAddRatio                                        = reader.ReadUInt32 ();
                item.CoinAddRatio                                       = reader.ReadUInt32 ();
                item.ModelID                                            = reader.ReadString ();
                item.Price                                              = reader.ReadUInt32 ();
                item.GoldPrice                                          = reader.ReadUInt32 ();
                item.BodyID                                             = reader.ReadUInt32 ();
                item.GunID                                              = reader.ReadString ();
                item.TurretID                                           = reader.ReadString ();
                item.RadioID                                            = reader.ReadString ();
                item.EngineID                                           = reader.ReadString ();
                item.TrackID                                            = reader.ReadString ();
                item.Length                                             = reader.ReadUInt32 ();
                // A repeated ID throws ArgumentException. The records already added stay, and the
                // rest of the stream is not read.
                if(_datas.ContainsKey(item.ID)) 
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + item.ID);
                }
                _datas.Add (item.ID, item);
            }
            // Closing the reader also closes ms.
            reader.Close ();
            ms.Close ();
        }

        /// <summary>
        /// Splits the text on '\n', strips '\r', skips blank rows, and requires exactly memberCount
        /// tab-separated cells per row. It does not clear _datas first. A bad row throws, and the
        /// rows parsed before it stay loaded.
        /// </summary>
        public static void LoadFromString(string data)
        {
            // This is set before parsing, so after a failed row, datas returns the partial table
            // instead of loading the binary asset.
            loaded = true;
            string text = data;
            string[] rows = text.Split (new char[]{ '\n' });
            for(int i=2;i<rows.Length;++i)//i从2开始，0第0行是字段汉语描述，有时可省略，第1行是字段英文标识，第2行起才是内容
            {
                string row = rows[i];
                // Replace removes every '\r' in the row, including any inside a text cell.
                row = row.Replace ("\r", string.Empty);
                if(string.IsNullOrEmpty(row))
                    continue;
                string[] columns = row.Split ('\t');
                // An empty trailing cell still counts. A row ending in an extra tab has 18 cells
                // and is rejected; one missing a tab has 16 and is rejected too.
                if (columns.Length != memberCount) {
                    UnityEngine.Debug.LogError ("Tank严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException ("Tank严重错误，表头和表数据长度不一样");
                }

                    Tank item = new Tank ();
                    // Numeric cells must be unsigned integers up to 4294967295; empty cells,
                    // decimals and negative values throw. The reported row i is the zero-based
                    // index into rows including the header rows, so the first data row reports 2.
                    if (!uint.TryParse (columns [0], out item.ID)) {
                        throw new System.ArgumentException ("数据有误:" + columns [0] + " to uint" + " 第" + i + "行,第" + 0 + "列");
                    }
                    item.Name = columns [1];
                    if (!uint.TryParse (columns [2], out item.Level)) {
                        throw new System.ArgumentException ("数据有误:" + columns [2] + " to uint" + " 第" + i + "行,第" + 2 + "列");
                    }
                    if (!uint.TryParse (columns [3], out item.Type)) {
                        throw new System.ArgumentException ("数据有误:" + columns [3] + " to uint" + " 第" + i + "行,第" + 3 + "列");
                    }
                    if (!uint.TryParse (columns [4], out item.GType)) {
                        throw new System.ArgumentException ("数据有误:" + columns [4] + " to uint" + " 第" + i + "行,第" + 4 + "列");
                    }
                    if (!uint.TryParse (columns [5], out item.ExpAddRatio)) {
                        throw new System.ArgumentException ("数据有误:" + columns [5] + " to uint" + " 第" + i + "行,第" + 5 + "列");
                    }
                    if (!uint.TryParse (columns [6], out item.CoinAddRatio)) {
                        throw new System.ArgumentException ("数据有误:" + columns [6] + " to uint" + " 第" + i + "行,第" + 6 + "列");
                    }
                    // Text cells are stored as split, so an empty cell becomes an empty string,
                    // never null.
                    item.ModelID = columns [7];
                    if (!uint.TryParse (columns [8], out item.Price)) {
                        throw new System.ArgumentException ("数据有误:" + columns [8] + " to uint" + " 第" + i + "行,第" + 8 + "列");
                    }
                    if (!uint.TryParse (columns [9], out item.GoldPrice)) {
                        throw new System.ArgumentException ("数据有误:" + columns [9] + " to uint" + " 第" + i + "行,第" + 9 + "列");
                    }
                    if (!uint.TryParse (columns [10], out item.BodyID)) {
                        throw new System.ArgumentException ("数据有误:" + columns [10] + " to uint" + " 第" + i + "行,第" + 10 + "列");
                    }
                    item.GunID = columns [11];
                    item.TurretID = columns [12];
                    item.RadioID = columns [13];
                    item.EngineID = columns [14];
                    item.TrackID = columns [15];
                    if (!uint.TryParse (columns [16], out item.Length)) {
                        throw new System.ArgumentException ("数据有误:" + columns [16] + " to uint" + " 第" + i + "行,第" + 16 + "列");
                    }
                    // A repeated ID stops the load with the earlier rows left in _datas.
                    if(_datas.ContainsKey(item.ID)) 
                        {
                            throw new System.ArgumentException("数据有误,主键重复:" + item.ID);
                        }
                        _datas.Add (item.ID, item);
                }
        }

        /// <summary>
        /// Loads the text table. Region 6 reads the shared Table folder; any other region reads
        /// Localization/Table_&lt;region&gt;, for example region 2 gives
        /// "Localization/Table_2/Tank.csv". It sets loaded as it parses the text rows, so later
        /// reads of datas keep them instead of reloading from the binary table.
        /// </summary>
        public static void LoadFromResources()
        {
            // Clearing comes before the lookup, so a missing or empty asset leaves the table
            // empty. Those early returns don't set loaded, so with loaded false a later read of
            // datas loads the binary asset.
            Clear ();
            string fileName                                = string.Empty;
            UnityEngine.TextAsset textAsset                = null;
            if (SysEnv.region == 6) {
                fileName                                   = "Table/Tank.csv";
            } else {
                fileName                                   = "Localization/Table_" + SysEnv.region + "/Tank.csv";
            }
            // The cast gives null both for a null result and for an asset that is not a TextAsset;
            // both are logged as missing.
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
        /// Region 6 reads TableBin/Tank.bytes; other regions read
        /// Localization/TableBin_&lt;region&gt;/Tank.bytes. For example, region 2 gives
        /// Localization/TableBin_2/Tank.bytes.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear ();
            // loaded is set before the lookup. A missing or empty asset therefore leaves an empty
            // table that datas keeps returning until UnLoad.
            loaded = true;
            string fileName                                = string.Empty;
            UnityEngine.TextAsset textAsset                = null;
            if (SysEnv.region == 6) {
                fileName                                   = "TableBin/Tank.bytes";
            } else {
                fileName                                   = "Localization/TableBin_" + SysEnv.region + "/Tank.bytes";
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

        //android读取StreamingAssets路径下的文件时只能用www.
        public static void LoadFromStreaming()
        {
            // Reads the shared Table path for every region. The read happens before Clear, so a
            // read failure keeps the current rows, while a parse failure keeps only what was
            // parsed. Exceptions are logged and not rethrown.
            try {
            string fileName = "Table/Tank.csv";
            string text = FileUtils.ReadStringFromStreaming(fileName);
            Clear();
            LoadFromString(text);
            } catch (System.Exception e) {
                UnityEngine.Debug.LogError (string.Format ("表Tank数据有误! ({0})", e.Message));
            }
        }

        /// <summary>
        /// After this, the next read of datas or any getter reloads the binary asset for the
        /// current SysEnv.region.
        /// </summary>
        public static void UnLoad()
        {
            Clear ();
            loaded = false;
        }

        /// <summary>
        /// Empties the dictionary in place without touching loaded, and leaves a null _datas as
        /// null.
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
        /// Throws KeyNotFoundException for an unknown ID. Every accessor below, and GetCountryName,
        /// goes through here and triggers the first-use load.
        /// </summary>
        public static Tank Get(uint ID)
        {
            return datas[ID];
        }

        public static string GetName(uint ID)
        {
            Tank item = Get(ID);
            return item.Name;
        }

        public static uint GetLevel(uint ID)
        {
            Tank item = Get(ID);
            return item.Level;
        }

        /// <summary>
        /// This overload takes an ID, so it sits beside object.GetType() rather than replacing it.
        /// Calling GetType() with no argument still returns the runtime type.
        /// </summary>
        public static uint GetType(uint ID)
        {
            Tank item = Get(ID);
            return item.Type;
        }

        public static uint GetGType(uint ID)
        {
            Tank item = Get(ID);
            return item.GType;
        }

        public static uint GetExpAddRatio(uint ID)
        {
            Tank item = Get(ID);
            return item.ExpAddRatio;
        }

        public static uint GetCoinAddRatio(uint ID)
        {
            Tank item = Get(ID);
            return item.CoinAddRatio;
        }

        public static string GetModelID(uint ID)
        {
            Tank item = Get(ID);
            return item.ModelID;
        }

        public static uint GetPrice(uint ID)
        {
            Tank item = Get(ID);
            return item.Price;
        }

        public static uint GetGoldPrice(uint ID)
        {
            Tank item = Get(ID);
            return item.GoldPrice;
        }

        public static uint GetBodyID(uint ID)
        {
            Tank item = Get(ID);
            return item.BodyID;
        }

        public static string GetGunID(uint ID)
        {
            Tank item = Get(ID);
            return item.GunID;
        }

        public static string GetTurretID(uint ID)
        {
            Tank item = Get(ID);
            return item.TurretID;
        }

        public static string GetRadioID(uint ID)
        {
            Tank item = Get(ID);
            return item.RadioID;
        }

        public static string GetEngineID(uint ID)
        {
            Tank item = Get(ID);
            return item.EngineID;
        }

        public static string GetTrackID(uint ID)
        {
            Tank item = Get(ID);
            return item.TrackID;
        }

        public static uint GetLength(uint ID)
        {
            Tank item = Get(ID);
            return item.Length;
        }


        //****custom func
        public Tank Clone()
        {
            // MemberwiseClone makes a shallow copy. Every field is a uint or a string, and strings
            // can't be changed in place, so editing the copy leaves the cached row unchanged.
            return this.MemberwiseClone() as Tank;
        }


        //国家小图标
        public string GetSmallIcon()
        {
            // Maps the first digit of ID to an icon name, so ID 30105 gives "flag03". A leading 2
            // or any digit other than 1, 3, 4 or 5 gives an empty string.
            var icon = string.Empty;
            switch (GetCountry())
            {
                case "1":
                    icon = "flag01";
                    break;
                case "3":
                    icon = "flag03";
                    break;
                case "4":
                    icon = "flag04";
                    break;
                case "5":
                    icon = "flag05";
                    break;
            }
            return icon;
        }

        /// <summary>
        /// Looks p up through Get, so p must be in the table or KeyNotFoundException is thrown. It
        /// then maps the first digit of the stored ID from 1 to 5 onto a code; ID 40012 gives "SU".
        /// Any other leading digit gives an empty string. Unlike GetSmallIcon, a leading 2 gives a
        /// non-empty result here.
        /// </summary>
        internal static string GetCountryName(uint p)
        {
            var name = string.Empty;
            switch (Get(p).ID.ToString().Substring(0, 1))
            {
                case "1":
                    name = "DE";
                    break;
                case "2":
                    name = "JP";
                    break;
                case "3":
                    name = "UK";
                    break;
                case "4":
                    name = "SU";
                    break;
                case "5":
                    name = "US";
                    break;
            }
            return name;
        }

        internal string GetCountry()
        {
            // A uint always prints at least one digit, so Substring(0, 1) never fails. For
            // example, ID 30105 gives "3" and ID 7 gives "7".
            return this.ID.ToString().Substring(0, 1);
        }

    }
}
