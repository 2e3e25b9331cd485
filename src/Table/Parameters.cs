/*
 * Holds key/value rows, a uint ID with a string Value, loaded only from the text table. Unlike the
 * other tables, loaded is private and the lazy getter calls LoadFromResources. Clear and
 * LoadFromString both go through datas rather than _datas, which ties their behavior to the loaded
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Table
{
    public partial class Parameters
    {
        /// <summary>
        /// Private here, so only this class can mark the table loaded.
        /// </summary>
        static bool loaded = false;
        static int memberCount = 2;

        public static Dictionary<uint,Parameters> _datas = new Dictionary<uint,Parameters>();

        #region 读取接口
        public static Dictionary<uint, Parameters> datas
        {
            get
            {
                if(!loaded)
                {
                    // Set before loading because LoadFromResources calls Clear, which reads datas;
                    // with the flag still false, that read would start the load again endlessly.
                    loaded = true;
                    LoadFromResources();
                }
                return _datas;
            }
            set
            {
                _datas = value;
            }
        }
        #endregion
        public static void LoadFromString(string data)
        {
            string content = data;
            loaded = true;
    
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
                if (tabs.Length != memberCount)
                {
                    Debug.LogError("Parameters严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("Parameters严重错误，表头和表数据长度不一样");
                }
                Parameters v = new Parameters();

				if(!uint.TryParse(tabs[0], out v.ID))
				{
					throw new System.ArgumentException("数据有误:" + tabs[0] + " to uint 第" + i + "行,第"+ 0 + "列");
				}
				// Value stays raw text; any conversion to a number or other type is left to the
				// caller.
				v.Value= tabs[1];
				// This uses datas instead of _datas; loaded is set above, so a direct call on
				// a fresh table does not trigger the full resource load before the check.
				if(datas.ContainsKey(v.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + v.ID );
				}
				datas.Add(v.ID, v);

            }
        }

        public static void LoadFromResources()
        {
			Clear ();
			string path = string.Empty;
			TextAsset ta = null;
			if (SysEnv.region == 6) {
				path = "Table/Parameters.csv";
			} else {
				path = "Localization/Table_" + SysEnv.region + "/Parameters.csv";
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
        public static void LoadFromStreaming()
        {
            try
            {
                string file_o = "Table/Parameters.csv";
                string data = FileUtils.ReadStringFromStreaming(file_o);
                Clear();
                LoadFromString(data);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("表Parameters数据有误! ({0})", ex.Message));
            }
        }
        /// <summary>
        /// Resets loaded, like the other tables, so the next read reloads from resources.
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }
        /// <summary>
        /// Reads datas, so on an unloaded table the getter loads the resource rows first and this
        /// call then removes them.
        /// </summary>
        public static void Clear()
        {
            datas.Clear();
        }
        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }
        public static Parameters Get(uint ID)
        {
            return datas[ID];
        }
        public static string GetValue(uint ID)
        {
            return Get(ID).Value;
        }
    }
}
