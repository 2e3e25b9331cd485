/*
 * Keeps TankCoatingGroup rows keyed by their string ID and loads them only from tab-separated
 * text: the region-dependent resource asset on the first read of datas, or the streaming-assets
 * file. Clear, LoadFromString and the lookups all go through datas rather than _datas. The getter
 * sets loaded before calling LoadFromResources, so the nested datas reads inside Clear and
 * LoadFromString return _datas instead of starting another load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Table
{
    public class TankCoatingGroup
    {
        public     string ID;
        public     ushort CoatingGroup;
        public     string CoatingRes;

        public TankCoatingGroup()
        {
        }

        public TankCoatingGroup(string ID, ushort CoatingGroup, string CoatingRes)
        {
            this.ID = ID;
            this.CoatingGroup = CoatingGroup;
            this.CoatingRes = CoatingRes;
        }
        
        /// <summary>
        /// Every text row must split into exactly three tab-separated fields: ID, CoatingGroup,
        /// CoatingRes.
        /// </summary>
        private static int memberCount = 3;

        public  static Dictionary<string,TankCoatingGroup> _datas = new Dictionary<string,TankCoatingGroup>();
        public static Dictionary<string, TankCoatingGroup> datas
        {
            get
            {
                if(!loaded)
                {
                    loaded = true;
                    LoadFromResources();
                }
                return _datas; 
            }
            set { _datas = value; }
        }

        /// <summary>
        /// Changed only by the datas getter, LoadFromString and UnLoad.
        /// </summary>
        private static bool loaded = false;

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
                if (split.Length != memberCount)
                {
                    Debug.LogError("TankCoatingGroup严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("TankCoatingGroup严重错误，表头和表数据长度不一样");
                }


                var tmpObj = new TankCoatingGroup();
				tmpObj.ID = split[0];
				// CoatingGroup must parse as a ushort, so a blank cell or a value above 65535
				// throws.
				if (!ushort.TryParse(split[1], out tmpObj.CoatingGroup))
                {
                    throw new ArgumentException("数据有误:" + split[1] + " to ushort 第" + i + "行,第1列");
                }
                tmpObj.CoatingRes = split[2];

                // IDs are compared with the default case-sensitive string comparer, so A1 and a1
                // are separate keys; an exact repeat throws.
                if (datas.ContainsKey(tmpObj.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + tmpObj.ID);
                }
                datas.Add(tmpObj.ID, tmpObj);
            }
        }

        public static void LoadFromResources()
        {
            Clear();
            var tablename = string.Empty;
            TextAsset t = null;
            if (SysEnv.region == 6)
            {
                tablename = "Table/TankCoatingGroup.csv";
            }
            else
            {
             tablename = "Localization/Table_" + SysEnv.region + "/" + "TankCoatingGroup" + ".csv";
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
		/// Clear reads datas, so if nothing was loaded yet it first loads the resource table and
		/// then empties it before the streaming text is parsed.
		/// </summary>
		public static void LoadFromStreaming()
		{
		    try
		    {
		         var tablename = "Table/TankCoatingGroup.csv";
		         var data = FileUtils.ReadStringFromStreaming(tablename);
		         Clear();
		         LoadFromString(data);
		    }
		    catch (Exception ex)
		    {
		         Debug.LogError(string.Format("表TankCoatingGroup数据有误! ({0})", ex.Message));
		    }
		}

		public static void UnLoad()
		{
            Clear();
            loaded = false;
		}

		public static void Clear()
		{
			datas.Clear();
		}
		
		public static bool Contains(string ID)
		{
			return datas.ContainsKey(ID);
		}

		/// <summary>
		/// Throws KeyNotFoundException for an unknown ID; the two field getters below share this.
		/// </summary>
		public static TankCoatingGroup Get(string ID)
		{
		    return datas[ID];
		}
		
		public static ushort GetCoatingGroup(string ID)
		{
		    return Get(ID).CoatingGroup;
		}

		public static string GetCoatingRes(string ID)
		{
		    return Get(ID).CoatingRes;
		}

    }
}
