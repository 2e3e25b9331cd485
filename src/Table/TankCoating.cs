/*
 * Keeps TankCoating rows in the static dictionary _datas, keyed by ushort ID. Rows come from one
 * of three sources: a binary asset (LoadBinFromResources, then LoadFromBinanry), a tab-separated
 * text asset (LoadFromResources, then LoadFromString), or a streaming-assets text file. Reading
 * datas while loaded is false runs the binary load, so Contains, Get and the field getters load
 * the table on first use. UnLoad empties the table and resets loaded, so the next read loads the
 * binary table again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Table
{
    public class TankCoating
    {
        public     ushort ID;
        public     string CoatingRes;
        public     string Icon;
        public     string Superscript;
        public     uint Hide;
        public     uint Condition;
        public     uint Price;
        public     uint LevelPrice;

        public TankCoating()
        {
        }

        public TankCoating(ushort ID, string CoatingRes, string Icon, string Superscript, uint Hide, uint Condition, uint Price, uint LevelPrice)
        {
            this.ID = ID;
            this.CoatingRes = CoatingRes;
            this.Icon = Icon;
            this.Superscript = Superscript;
            this.Hide = Hide;
            this.Condition = Condition;
            this.Price = Price;
            this.LevelPrice = LevelPrice;
        }

        /// <summary>
        /// Number of tab-separated columns a text row must have; it equals the eight public fields,
        /// so adding a field means raising it and extending both parsers in the same column order.
        /// </summary>
        private static int memberCount = 8;

        /// <summary>
        /// The loaders add to _datas directly rather than through datas, so filling the table never
        /// triggers the lazy load in the getter.
        /// </summary>
        public  static Dictionary<ushort,TankCoating> _datas = new Dictionary<ushort,TankCoating>();
        /// <summary>
        /// First access loads the binary table. Loading from text also sets loaded, so a later
        /// read of datas keeps the table and does not reload it from binary.
        /// </summary>
        public static Dictionary<ushort, TankCoating> datas
        {
            get
            {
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
        /// Binary layout: an Int32 header length, that many bytes that are skipped, an Int32 record
        /// count, then each record as a UInt16 ID, three length-prefixed strings and four UInt32
        /// values. Rows are appended to _datas without clearing it.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(stream);
            var ns = reader.ReadInt32();
            for (var s = 0; s < ns; s++)
            {
                reader.ReadByte();
            }
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var tmpObj = new TankCoating();
				tmpObj.ID = reader.ReadUInt16();
                tmpObj.CoatingRes = reader.ReadString();
                tmpObj.Icon = reader.ReadString();
                tmpObj.Superscript = reader.ReadString();
				tmpObj.Hide = reader.ReadUInt32();
				tmpObj.Condition = reader.ReadUInt32();
				tmpObj.Price = reader.ReadUInt32();
				tmpObj.LevelPrice = reader.ReadUInt32();

                // A repeated ID throws, and rows read before it stay in _datas.
                if (_datas.ContainsKey(tmpObj.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + tmpObj.ID);
                }
                _datas.Add(tmpObj.ID, tmpObj);
            }
            reader.Close();
            stream.Close();
        }

        /// <summary>
        /// Parses tab-separated text: the first two lines are skipped, then each nonempty line
        /// becomes one row. It appends to _datas without clearing, so the resource and streaming
        /// loaders call Clear first.
        /// </summary>
        public static void LoadFromString(string data)
        {
            loaded = true;
            string[] lines = data.Split('\n');
            for (var i = 2; i < lines.Length; i++)
            {
                var line = lines[i];
                line = line.Replace("\r", string.Empty);
                if (string.IsNullOrEmpty(line))
                    continue;
                  
                string[] split = line.Split('\t');
                // A row with seven tabs splits into eight fields and passes; a trailing tab gives
                // nine fields and throws.
                if (split.Length != memberCount)
                {
                    Debug.LogError("TankCoating严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("TankCoating严重错误，表头和表数据长度不一样");
                }


                var tmpObj = new TankCoating();
				// Values outside 0 to 65535, such as 70000 or -1, fail ushort parsing and throw
				// with the line index i and the column.
				if (!ushort.TryParse(split[0], out tmpObj.ID))
                {
                    throw new ArgumentException("数据有误:" + split[0] + " to ushort 第" + i + "行,第0列");
                }
                tmpObj.CoatingRes = split[1];
                tmpObj.Icon = split[2];
                tmpObj.Superscript = split[3];
				if (!uint.TryParse(split[4], out tmpObj.Hide))
                {
                    throw new ArgumentException("数据有误:" + split[4] + " to uint 第" + i + "行,第4列");
                }
				if (!uint.TryParse(split[5], out tmpObj.Condition))
                {
                    throw new ArgumentException("数据有误:" + split[5] + " to uint 第" + i + "行,第5列");
                }
				if (!uint.TryParse(split[6], out tmpObj.Price))
                {
                    throw new ArgumentException("数据有误:" + split[6] + " to uint 第" + i + "行,第6列");
                }
				if (!uint.TryParse(split[7], out tmpObj.LevelPrice))
                {
                    throw new ArgumentException("数据有误:" + split[7] + " to uint 第" + i + "行,第7列");
                }

                if (_datas.ContainsKey(tmpObj.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + tmpObj.ID);
                }
                _datas.Add(tmpObj.ID, tmpObj);
            }
        }

        /// <summary>
        /// Only LoadFromString sets loaded, so on a missing or empty asset loaded keeps its earlier
        /// value. If it was false, the next datas read tries the binary table; if it was true, the
        /// table stays empty.
        /// </summary>
        public static void LoadFromResources()
        {
            Clear();
            var tablename = string.Empty;
            TextAsset t = null;
            // Region 6 reads Table/TankCoating.csv; any other value reads its own folder, for
            // example region 2 gives Localization/Table_2/TankCoating.csv.
            if (SysEnv.region == 6)
            {
                tablename = "Table/TankCoating.csv";
            }
            else
            {
             tablename = "Localization/Table_" + SysEnv.region + "/" + "TankCoating" + ".csv";
            }
            
            t = ResManager.Load2(tablename) as TextAsset;
            if(t == null)
            {
                Debug.LogError(tablename + " 不存在！！！！");
                return;
            }
            string data = t.text;
            if(string.IsNullOrEmpty(data))
            {
                Debug.LogError(tablename + " 没有内容");
                return;
            }
            LoadFromString(data);
        }

        /// <summary>
        /// loaded is set before the asset is found, so a missing or empty binary asset leaves an
        /// empty table that later datas reads do not retry until UnLoad.
        /// </summary>
        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            var tablename = string.Empty;
            TextAsset t = null;
            if (SysEnv.region == 6)
            {
                tablename = "TableBin/TankCoating.bytes";
            }
            else
            {
             tablename = "Localization/TableBin_" + SysEnv.region + "/" + "TankCoating" + ".bytes";
            }
            
            t = ResManager.Load2(tablename) as TextAsset;
            if(t == null)
            {
                Debug.LogError(tablename + " 不存在！！！！");
                return;
            }
            byte[] data = t.bytes;
            if(data == null || data.Length == 0)
            {
                Debug.LogError(tablename + " 没有内容");
                return;
            }
            LoadFromBinanry(data);
        }

		/// <summary>
		/// Always reads Table/TankCoating.csv whatever the region. Clear runs only after the read
		/// returns, so a failed read keeps the current rows; exceptions are logged, not rethrown.
		/// </summary>
		public static void LoadFromStreaming()
		{
		    try
		    {
		         var tablename = "Table/TankCoating.csv";
		         var data = FileUtils.ReadStringFromStreaming(tablename);
		         Clear();
		         LoadFromString(data);
		    }
		    catch (Exception ex)
		    {
		         Debug.LogError(string.Format("表TankCoating数据有误! ({0})", ex.Message));
		    }
		}

		public static void UnLoad()
		{
            Clear();
            loaded = false;
		}

		public static void Clear()
		{
			if(_datas != null && _datas.Count > 0)
			{
				_datas.Clear();
			}
		}
		
		public static bool Contains(ushort ID)
		{
			return datas.ContainsKey(ID);
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for an unknown ID, so check with
		/// Contains first; each field getter below goes through Get and shares this.
		/// </summary>
		public static TankCoating Get(ushort ID)
		{
		    return datas[ID];
		}
		
		public static string GetCoatingRes(ushort ID)
		{
		    return Get(ID).CoatingRes;
		}

		public static string GetIcon(ushort ID)
		{
		    return Get(ID).Icon;
		}

		public static string GetSuperscript(ushort ID)
		{
		    return Get(ID).Superscript;
		}

		public static uint GetHide(ushort ID)
		{
		    return Get(ID).Hide;
		}

		public static uint GetCondition(ushort ID)
		{
		    return Get(ID).Condition;
		}

		public static uint GetPrice(ushort ID)
		{
		    return Get(ID).Price;
		}

		public static uint GetLevelPrice(ushort ID)
		{
		    return Get(ID).LevelPrice;
		}

    }
}
