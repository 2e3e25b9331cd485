/*
 * Holds the tank effect table as a static dictionary keyed by the string ID column, with
 * twenty-one unsigned values per row. It fills the table from a binary asset, a tab-separated text
 * asset chosen by region, or a StreamingAssets text file. Access through datas, Contains, Get or
 * any Get accessor triggers a one-time binary load while loaded is false. The two parsers share
 * one column order, ID first and then the numeric fields in declaration order. Both add to the
 * current table and throw on a repeated ID, so the loaders clear the table first, and UnLoad
 * clears it and resets loaded.
 */
namespace Table
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 坦克特效表
    /// </summary>
    public class TankNormalEffect 
    {
        ///<summary>
        ///序号
        ///</summary>
        public string ID;
        /// <summary>
        /// First numeric column, index 1 in text rows. The numeric fields from here on follow one
        /// order shared by the constructor, the binary reader and the text column indices, and all
        /// of these must stay in step.
        /// </summary>
        public System.UInt32 Fire;
        ///<summary>
        ///烟雾
        ///</summary>
        public System.UInt32 YanWu;
        ///<summary>
        ///履带印
        ///</summary>
        public System.UInt32 LvDai;
        public System.UInt32 MuTouPoHuai;
        public System.UInt32 MuTouPaoJi;
        ///<summary>
        ///移动
        ///</summary>
        public System.UInt32 Move;
        ///<summary>
        ///爆炸
        ///</summary>
        public System.UInt32 BaoZha;
        /// <summary>
        /// YouJun through QiangMian are text columns 8 to 13.
        /// </summary>
        public System.UInt32 YouJun;
        public System.UInt32 ShiTi;
        public System.UInt32 ShaChe;
        public System.UInt32 QiDong;
        public System.UInt32 TankPeng;
        public System.UInt32 QiangMian;
        ///<summary>
        ///miss
        ///</summary>
        public System.UInt32 TankMiss;
        /// <summary>
        /// DiQiang through LuJin are text columns 15 to 18.
        /// </summary>
        public System.UInt32 DiQiang;
        public System.UInt32 TankFire;
        public System.UInt32 MoXing;
        public System.UInt32 LuJin;
        ///<summary>
        ///死亡
        ///</summary>
        public System.UInt32 SiWang;
        ///<summary>
        ///死亡烟雾
        ///</summary>
        public System.UInt32 SiWangYanWu;
        ///<summary>
        ///受伤烟雾
        ///</summary>
        public System.UInt32 ShouShangYanWu;

        /// <summary>
        /// Both parsers use this empty constructor and then fill the fields one at a time.
        /// </summary>
        public TankNormalEffect()
        {
        }

        /// <summary>
        /// Takes the same 22 values in the same order as a text row; neither parser calls it.
        /// </summary>
        public TankNormalEffect( string ID, System.UInt32 Fire, System.UInt32 YanWu, System.UInt32 LvDai, System.UInt32 MuTouPoHuai, System.UInt32 MuTouPaoJi, System.UInt32 Move, System.UInt32 BaoZha, System.UInt32 YouJun, System.UInt32 ShiTi, System.UInt32 ShaChe, System.UInt32 QiDong, System.UInt32 TankPeng, System.UInt32 QiangMian, System.UInt32 TankMiss, System.UInt32 DiQiang, System.UInt32 TankFire, System.UInt32 MoXing, System.UInt32 LuJin, System.UInt32 SiWang, System.UInt32 SiWangYanWu, System.UInt32 ShouShangYanWu)
        {
            this.ID = ID;
            this.Fire = Fire;
            this.YanWu = YanWu;
            this.LvDai = LvDai;
            this.MuTouPoHuai = MuTouPoHuai;
            this.MuTouPaoJi = MuTouPaoJi;
            this.Move = Move;
            this.BaoZha = BaoZha;
            this.YouJun = YouJun;
            this.ShiTi = ShiTi;
            this.ShaChe = ShaChe;
            this.QiDong = QiDong;
            this.TankPeng = TankPeng;
            this.QiangMian = QiangMian;
            this.TankMiss = TankMiss;
            this.DiQiang = DiQiang;
            this.TankFire = TankFire;
            this.MoXing = MoXing;
            this.LuJin = LuJin;
            this.SiWang = SiWang;
            this.SiWangYanWu = SiWangYanWu;
            this.ShouShangYanWu = ShouShangYanWu;
        }

        /// <summary>
        /// One string key plus 21 numeric columns, so a row must split into exactly 22
        /// tab-separated fields.
        /// </summary>
        private static int memberCount = 22;
        /// <summary>
        /// Keys are compared as exact strings by the default comparer, so "1" and "01", or keys
        /// that differ only in case, are separate rows.
        /// </summary>
        public static Dictionary<string, TankNormalEffect> _datas = new Dictionary<string, TankNormalEffect>();
        /// <summary>
        /// Set by LoadBinFromResources and LoadFromString, and reset only by UnLoad.
        /// </summary>
        public static bool loaded = false;

        public static Dictionary<string, TankNormalEffect> datas
        {
            get
            {
                // LoadBinFromResources sets loaded before it finds its asset, so if the asset is
                // missing, the empty table is returned now and on every later read until UnLoad.
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return TankNormalEffect._datas;
            }
            set
            {
                // Setting a new dictionary leaves loaded alone; if loaded is false, the next read
                // clears this dictionary and refills it from the binary asset.
                TankNormalEffect._datas = value;
            }
        }

        /// <summary>
        /// Binary layout: an Int32 header byte count and that many skipped bytes, an Int32 record
        /// count, then per record a BinaryReader length-prefixed string ID followed by 21
        /// little-endian UInt32 values. A record with a 3-character ASCII ID takes 1 length byte, 3
        /// character bytes and 84 value bytes, 88 bytes in all.
        /// </summary>
        public static void LoadFromBinanry( byte[] bytes )
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(ms);
            // Because the header is skipped by count, its content is never checked against the
            // fields read below.
            int headerCount = reader.ReadInt32();
            for (int n = 0; n < headerCount; n++)
            {
                //先不读表头了因为在我们的自定义二进制表数据中已经包含
                reader.ReadByte();
            }
            int recordCount = reader.ReadInt32();
            for (int i = 0; i < recordCount; i++)
            {
                TankNormalEffect v = new TankNormalEffect();
                // The key is read as a string here, matching the text parser, which keeps
                // fields[0] unparsed.
                v.ID = reader.ReadString();
                v.Fire = reader.ReadUInt32();
                v.YanWu = reader.ReadUInt32();
                v.LvDai = reader.ReadUInt32();
                v.MuTouPoHuai = reader.ReadUInt32();
                v.MuTouPaoJi = reader.ReadUInt32();
                v.Move = reader.ReadUInt32();
                v.BaoZha = reader.ReadUInt32();
                v.YouJun = reader.ReadUInt32();
                v.ShiTi = reader.ReadUInt32();
                v.ShaChe = reader.ReadUInt32();
                v.QiDong = reader.ReadUInt32();
                v.TankPeng = reader.ReadUInt32();
                v.QiangMian = reader.ReadUInt32();
                v.TankMiss = reader.ReadUInt32();
                v.DiQiang = reader.ReadUInt32();
                v.TankFire = reader.ReadUInt32();
                v.MoXing = reader.ReadUInt32();
                v.LuJin = reader.ReadUInt32();
                v.SiWang = reader.ReadUInt32();
                v.SiWangYanWu = reader.ReadUInt32();
                v.ShouShangYanWu = reader.ReadUInt32();

                // A duplicate ID aborts the load after the earlier records were already added.
                if (_datas.ContainsKey(v.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + v.ID);
                }
                _datas.Add(v.ID, v);

            }
            reader.Close();
            ms.Close();
        }

        /// <summary>
        /// Splits on '\n', skips the two header lines, and drops '\r' and blank lines. It then maps
        /// each row's column 0 to ID and columns 1 to 21 to the numeric fields in declaration
        /// order.
        /// </summary>
        public static void LoadFromString(string data)
        {
            // Set first, so even a failed parse marks the table loaded, and datas will not load
            // the binary asset over it.
            loaded = true;
            string data_string = data;
            string[] lines = data_string.Split('\n');
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                // Removing '\r' handles CRLF files; a line holding only "\r" becomes empty and is
                // skipped.
                line = line.Replace( "\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;
                
                string[] fields = line.Split( '\t');
                // A row with 21 or 23 tab-separated cells, for example from a missing column or a
                // trailing tab, fails here before any field is parsed.
                if (fields.Length != memberCount)
                {
                    Debug.LogError("TankNormalEffect严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("TankNormalEffect严重错误，表头和表数据长度不一样");
                }
                TankNormalEffect v = new TankNormalEffect();
                // The ID is kept as text without trimming, so surrounding spaces become part of
                // the key, and an empty first cell gives the key "".
                v.ID = fields[0];
                // Every numeric cell must be unsigned integer text. The message names i, the
                // zero-based line index counting the two headers, and the column; for example,
                // "abc" in the Move column of the fourth line reports 第3行,第6列.
                if( ! uint.TryParse(fields[1], out v.Fire ))
                {
                    throw new ArgumentException("数据有误:" + fields[1] + " to uint 第" + i + "行,第1列" );
                }
                if( ! uint.TryParse(fields[2], out v.YanWu ))
                {
                    throw new ArgumentException("数据有误:" + fields[2] + " to uint 第" + i + "行,第2列" );
                }
                if( ! uint.TryParse(fields[3], out v.LvDai ))
                {
                    throw new ArgumentException("数据有误:" + fields[3] + " to uint 第" + i + "行,第3列" );
                }
                if( ! uint.TryParse(fields[4], out v.MuTouPoHuai ))
                {
                    throw new ArgumentException("数据有误:" + fields[4] + " to uint 第" + i + "行,第4列" );
                }
                if( ! uint.TryParse(fields[5], out v.MuTouPaoJi ))
                {
                    throw new ArgumentException("数据有误:" + fields[5] + " to uint 第" + i + "行,第5列" );
                }
                if( ! uint.TryParse(fields[6], out v.Move ))
                {
                    throw new ArgumentException("数据有误:" + fields[6] + " to uint 第" + i + "行,第6列" );
                }
                if( ! uint.TryParse(fields[7], out v.BaoZha ))
                {
                    throw new ArgumentException("数据有误:" + fields[7] + " to uint 第" + i + "行,第7列" );
                }
                if( ! uint.TryParse(fields[8], out v.YouJun ))
                {
                    throw new ArgumentException("数据有误:" + fields[8] + " to uint 第" + i + "行,第8列" );
                }
                if( ! uint.TryParse(fields[9], out v.ShiTi ))
                {
                    throw new ArgumentException("数据有误:" + fields[9] + " to uint 第" + i + "行,第9列" );
                }
                if( ! uint.TryParse(fields[10], out v.ShaChe ))
                {
                    throw new ArgumentException("数据有误:" + fields[10] + " to uint 第" + i + "行,第10列" );
                }
                if( ! uint.TryParse(fields[11], out v.QiDong ))
                {
                    throw new ArgumentException("数据有误:" + fields[11] + " to uint 第" + i + "行,第11列" );
                }
                if( ! uint.TryParse(fields[12], out v.TankPeng ))
                {
                    throw new ArgumentException("数据有误:" + fields[12] + " to uint 第" + i + "行,第12列" );
                }
                if( ! uint.TryParse(fields[13], out v.QiangMian ))
                {
                    throw new ArgumentException("数据有误:" + fields[13] + " to uint 第" + i + "行,第13列" );
                }
                if( ! uint.TryParse(fields[14], out v.TankMiss ))
                {
                    throw new ArgumentException("数据有误:" + fields[14] + " to uint 第" + i + "行,第14列" );
                }
                if( ! uint.TryParse(fields[15], out v.DiQiang ))
                {
                    throw new ArgumentException("数据有误:" + fields[15] + " to uint 第" + i + "行,第15列" );
                }
                if( ! uint.TryParse(fields[16], out v.TankFire ))
                {
                    throw new ArgumentException("数据有误:" + fields[16] + " to uint 第" + i + "行,第16列" );
                }
                if( ! uint.TryParse(fields[17], out v.MoXing ))
                {
                    throw new ArgumentException("数据有误:" + fields[17] + " to uint 第" + i + "行,第17列" );
                }
                if( ! uint.TryParse(fields[18], out v.LuJin ))
                {
                    throw new ArgumentException("数据有误:" + fields[18] + " to uint 第" + i + "行,第18列" );
                }
                if( ! uint.TryParse(fields[19], out v.SiWang ))
                {
                    throw new ArgumentException("数据有误:" + fields[19] + " to uint 第" + i + "行,第19列" );
                }
                if( ! uint.TryParse(fields[20], out v.SiWangYanWu ))
                {
                    throw new ArgumentException("数据有误:" + fields[20] + " to uint 第" + i + "行,第20列" );
                }
                if( ! uint.TryParse(fields[21], out v.ShouShangYanWu ))
                {
                    throw new ArgumentException("数据有误:" + fields[21] + " to uint 第" + i + "行,第21列" );
                }

                // Checked after all columns parse, so a row with a bad value throws before its ID
                // is compared.
                if (_datas.ContainsKey(v.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + v.ID);
                }
                _datas.Add(v.ID, v);
            }
        }
        

        /// <summary>
        /// 从Resources加载文本数据，并解析
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;
            TextAsset tableFile = null;
            // Region 6 uses "Table/TankNormalEffect.csv"; any other region, for example 4, uses
            // "Localization/Table_4/TankNormalEffect.csv".
            if (SysEnv.region == 6)
            {
                path = "Table/TankNormalEffect.csv";
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/TankNormalEffect.csv";
            }	
            tableFile = ResManager.Load2(path) as TextAsset;
            // Missing or empty text leaves the table cleared and loaded unchanged: if loaded was
            // false, the next read of datas loads the binary asset, and if it was true, datas
            // returns the empty table.
            if(tableFile == null )
            {
                Debug.LogError( path + " 不存在！！！！");
                return;
            }
            string data = tableFile.text;
            if (string.IsNullOrEmpty(data))
            {
                Debug.LogError( path + " 没有内容");
                return;
            }
            LoadFromString(data);
        }





        public static void LoadBinFromResources()
        {
            Clear();
            // Set before the lookup, so a missing asset is not looked up again on each read.
            loaded = true;
            string path = string.Empty;
            TextAsset tableFile = null;
            if (SysEnv.region == 6)
            {
                path = "TableBin/TankNormalEffect.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/TankNormalEffect.bytes";
            }
            tableFile = ResManager.Load2( path ) as TextAsset;
            if (tableFile == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            byte[] data = tableFile.bytes;
            // A zero-length asset stops here; otherwise LoadFromBinanry would throw on its first
            // ReadInt32.
            if (data == null || data.Length == 0)
            {
                Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromBinanry(data);
        }
        /// <summary>
        /// 从StreamingAssets目前加载数据
        /// </summary>
        public static void LoadFromStreaming()
        {
            // Exceptions from reading or parsing are logged with their message and not rethrown.
            // Rows added before the failure remain, and Clear runs before parsing.
            try
            {
                string path = "Table/TankNormalEffect.csv";
                // The fixed path ignores region, and the file is read before Clear, so an
                // exception from the read keeps the old rows.
                string data = FileUtils.ReadStringFromStreaming(path);
                Clear();
                // If the read returns null, LoadFromString sets loaded and then throws on Split,
                // and the catch below logs that exception.
                LoadFromString(data);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("表TankNormalEffect数据有误! ({0})", e.Message));
            }
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            // The next access through datas reloads the binary asset.
            loaded = false;
        }

        /// <summary>
        /// 清空表
        /// </summary>
        public static void Clear()
        {
            // A null table, which the datas setter allows, is skipped rather than cleared.
            if (_datas != null && _datas.Count > 0)
            {
                _datas.Clear();
            }
        }


        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Contains(System.String ID)
        {
            // Uses datas, so it can trigger the first load; the ID must match exactly, and a null
            // ID makes ContainsKey throw.
            return datas.ContainsKey(ID);
        }

        /// <summary>
        /// 获取一行数据
        /// </summary>
        public static TankNormalEffect Get(System.String ID)
        {
            // An ID not in the table throws KeyNotFoundException; call Contains first when unsure.
            return datas[ID];
        }

        /// <summary>
        /// Each accessor below does its own Get lookup, so reading several fields of one row costs
        /// one lookup per field, and every accessor throws like Get on an unknown ID.
        /// </summary>
        public static System.UInt32 GetFire(System.String ID)
        {
            return Get(ID).Fire;
        }
        public static System.UInt32 GetYanWu(System.String ID)
        {
            return Get(ID).YanWu;
        }
        public static System.UInt32 GetLvDai(System.String ID)
        {
            return Get(ID).LvDai;
        }
        public static System.UInt32 GetMuTouPoHuai(System.String ID)
        {
            return Get(ID).MuTouPoHuai;
        }
        public static System.UInt32 GetMuTouPaoJi(System.String ID)
        {
            return Get(ID).MuTouPaoJi;
        }
        public static System.UInt32 GetMove(System.String ID)
        {
            return Get(ID).Move;
        }
        public static System.UInt32 GetBaoZha(System.String ID)
        {
            return Get(ID).BaoZha;
        }
        public static System.UInt32 GetYouJun(System.String ID)
        {
            return Get(ID).YouJun;
        }
        public static System.UInt32 GetShiTi(System.String ID)
        {
            return Get(ID).ShiTi;
        }
        public static System.UInt32 GetShaChe(System.String ID)
        {
            return Get(ID).ShaChe;
        }
        public static System.UInt32 GetQiDong(System.String ID)
        {
            return Get(ID).QiDong;
        }
        public static System.UInt32 GetTankPeng(System.String ID)
        {
            return Get(ID).TankPeng;
        }
        public static System.UInt32 GetQiangMian(System.String ID)
        {
            return Get(ID).QiangMian;
        }
        public static System.UInt32 GetTankMiss(System.String ID)
        {
            return Get(ID).TankMiss;
        }
        public static System.UInt32 GetDiQiang(System.String ID)
        {
            return Get(ID).DiQiang;
        }
        public static System.UInt32 GetTankFire(System.String ID)
        {
            return Get(ID).TankFire;
        }
        public static System.UInt32 GetMoXing(System.String ID)
        {
            return Get(ID).MoXing;
        }
        public static System.UInt32 GetLuJin(System.String ID)
        {
            return Get(ID).LuJin;
        }
        public static System.UInt32 GetSiWang(System.String ID)
        {
            return Get(ID).SiWang;
        }
        public static System.UInt32 GetSiWangYanWu(System.String ID)
        {
            return Get(ID).SiWangYanWu;
        }
        public static System.UInt32 GetShouShangYanWu(System.String ID)
        {
            // Last column, index 21 in text rows.
            return Get(ID).ShouShangYanWu;
        }


    }
}
