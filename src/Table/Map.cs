/*
 * Holds the map table as a static dictionary keyed by ID, with the same load paths as the other
 * tables. A lazy binary load runs on the first read of datas, a text load can come from resources
 * or the streaming folder, and UnLoad resets the table. Each row has three strings, two uint
 * columns and a ushort column, read in the same order from both formats. The region check compares
 * against the RESOURCE_MAP constant.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

namespace Table
{
    public partial class Map
    {
        /// <summary>
        /// Region value for which the loaders read the Table and TableBin folders instead of a
        /// Localization subfolder.
        /// </summary>
        const int RESOURCE_MAP = 6;
        /// <summary>
        /// Seven text cells per row, ID through CameraView.
        /// </summary>
        static int memberCount = 7;

        public static Dictionary<uint,Map> _datas = new Dictionary<uint,Map>();
        public static bool loaded = false;
        #region 读取接口

        public static Dictionary<uint, Map> datas
        {
            get
            {
                if(!loaded)
                {
                    LoadBinFromResources();
                }
                return _datas;
            }
            set
            {
                _datas = value;
            }
        }
        #endregion
        /// <summary>
        /// CameraView is read with ReadUInt16, two bytes, while the other numeric fields take four;
        /// data written with any other width shifts every field after it.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader br = new BinaryReader(ms);
            // Only the length of this leading block matters; its bytes are discarded.
            int charCount = br.ReadInt32();
            for (int i = 0; i < charCount; i++)
            {
                byte b = br.ReadByte();
            }

			int count = br.ReadInt32();
			for (int i = 0; i < count; i++) {
				Map a = new Map ();
				a.ID= br.ReadUInt32();
				a.Scenes= br.ReadString();
				a.ConfigFile= br.ReadString();
				a.SmallMap= br.ReadUInt32();
				a.MapSize= br.ReadUInt32();
				a.LoadRes= br.ReadString();
				a.CameraView= br.ReadUInt16();
				if(_datas.ContainsKey(a.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + a.ID);
				}
				_datas.Add(a.ID, a);
			}

            br.Close();
            ms.Close();
        }
        public static void LoadFromString(string data)
        {
            loaded = true;
            string content = data;
    
            string[] lines = content.Split('\n');
            // 前2行为表头等，不是数据内容;
            for (int i = 2; i < lines.Length; i++)
            {
                string oneLine = lines[i];

                oneLine = oneLine.Replace("\r", string.Empty);
                if (string.IsNullOrEmpty(oneLine))
                {
                    continue;
                }
                string[] tabs = oneLine.Split('\t');
                // A trailing tab or a missing cell changes the count (a trailing tab gives 8
                // pieces) and aborts the whole load, not just that row.
                if (tabs.Length != memberCount)
                {
                    Debug.LogError("Map严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("Map严重错误，表头和表数据长度不一样");
                }
                Map v = new Map();

				if(!uint.TryParse(tabs[0], out v.ID))
				{
					throw new System.ArgumentException("数据有误:" + tabs[0] + " to uint 第" + i + "行,第"+ 0 + "列");
				}
				v.Scenes= tabs[1];
				v.ConfigFile= tabs[2];
				if(!uint.TryParse(tabs[3], out v.SmallMap))
				{
					throw new System.ArgumentException("数据有误:" + tabs[3] + " to uint 第" + i + "行,第"+ 3 + "列");
				}
				if(!uint.TryParse(tabs[4], out v.MapSize))
				{
					throw new System.ArgumentException("数据有误:" + tabs[4] + " to uint 第" + i + "行,第"+ 4 + "列");
				}
				v.LoadRes= tabs[5];
				// ushort.TryParse accepts 0 to 65535; a value such as 70000 fails and throws.
				if(!ushort.TryParse(tabs[6], out v.CameraView))
				{
					throw new System.ArgumentException("数据有误:" + tabs[6] + " to ushort 第" + i + "行,第"+ 6 + "列");
				}
				if(_datas.ContainsKey(v.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + v.ID );
				}
				_datas.Add(v.ID, v);

            }
        }

        /// <summary>
        /// On a missing or empty asset this logs and returns with the table already cleared.
        /// </summary>
        public static void LoadFromResources()
        {
			Clear ();
			string path = string.Empty;
			TextAsset ta = null;
			if (SysEnv.region == RESOURCE_MAP) {
                path = "Table/Map.csv";
			} else {
				path = "Localization/Table_" + SysEnv.region + "/Map.csv";
			}
			ta = ResManager.Load2 (path) as TextAsset;
			if (ta == null) {
				Debug.LogError (path + " 不存在！！！！");
				return;
			}			
			string text = ta.text;
			if (string.IsNullOrEmpty(text))
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			LoadFromString(text);
        }
        public static void LoadBinFromResources()
		{
			Clear ();
			loaded = true;
			string path = string.Empty;
			TextAsset ta = null;
			// Region 4, for example, reads "Localization/TableBin_4/Map.bytes".
			if (SysEnv.region == RESOURCE_MAP) {
				path = "TableBin/Map.bytes";
			} else {
				path = "Localization/TableBin_" + SysEnv.region + "/Map.bytes";
			}
			ta = ResManager.Load2 (path) as TextAsset;
			if (ta == null) {
				Debug.LogError (path + " 不存在！！！！");
				return;
			}
			byte[] bytes = ta.bytes;
			if (bytes == null || bytes.Length == 0)
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			LoadFromBinanry(bytes);
		}
        public static void LoadFromStreaming()
        {
            try
            {
                // The streaming path does not depend on SysEnv.region, unlike the resource
                // loaders.
                string file_o = "Table/Map.csv";
                string data = FileUtils.ReadStringFromStreaming(file_o);
                Clear();
                LoadFromString(data);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("表Map数据有误! ({0})", ex.Message));
            }
        }
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }
        public static void Clear()
        {
            if (_datas != null && _datas.Count !=0)
            {
                _datas.Clear();
            }
        }
        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }
        /// <summary>
        /// Throws KeyNotFoundException for an unknown ID; each accessor below goes through here.
        /// </summary>
        public static Map Get(uint ID)
        {
            return datas[ID];
        }
        public static string GetScenes(uint ID)
        {
            return Get(ID).Scenes;
        }
        public static string GetConfigFile(uint ID)
        {
            return Get(ID).ConfigFile;
        }
        public static uint GetSmallMap(uint ID)
        {
            return Get(ID).SmallMap;
        }
        public static uint GetMapSize(uint ID)
        {
            return Get(ID).MapSize;
        }
        public static string GetLoadRes(uint ID)
        {
            return Get(ID).LoadRes;
        }
        public static ushort GetCameraView(uint ID)
        {
            return Get(ID).CameraView;
        }
    }
}
