/*
 * Keeps the open-box table in a static dictionary by ID, each row holding two uint counts and
 * three description strings. Every loader clears first and then parses into _datas, setting loaded
 * so the datas getter stops reloading. Reads through datas, Contains or the Get accessors load the
 * binary asset the first time. LoadFromResources and LoadFromStreaming replace the rows with text
 * data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

namespace Table
{
    public partial class OpenBoxInfo
    {
        /// <summary>
        /// Six text cells per row, in the same order the binary loader reads the fields.
        /// </summary>
        static int memberCount = 6;

        public static Dictionary<uint,OpenBoxInfo> _datas = new Dictionary<uint,OpenBoxInfo>();
        public static bool loaded = false;
        #region 读取接口

        public static Dictionary<uint, OpenBoxInfo> datas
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
        /// Each record here is three four-byte uints followed by three length-prefixed strings;
        /// with a record count of 2 the loop reads two such blocks back to back.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader br = new BinaryReader(ms);
            int charCount = br.ReadInt32();
            // Each byte of the leading block is read and thrown away.
            for (int i = 0; i < charCount; i++)
            {
                byte b = br.ReadByte();
            }

			int count = br.ReadInt32();
			for (int i = 0; i < count; i++) {
				OpenBoxInfo a = new OpenBoxInfo ();
				a.ID= br.ReadUInt32();
				a.CoinCurrent= br.ReadUInt32();
				a.CoinMax= br.ReadUInt32();
				a.Descrip_Gold= br.ReadString();
				a.Descrip_Coin= br.ReadString();
				a.Descrip_Tank= br.ReadString();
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
                if (tabs.Length != memberCount)
                {
                    Debug.LogError("OpenBoxInfo严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("OpenBoxInfo严重错误，表头和表数据长度不一样");
                }
                OpenBoxInfo v = new OpenBoxInfo();

				if(!uint.TryParse(tabs[0], out v.ID))
				{
					throw new System.ArgumentException("数据有误:" + tabs[0] + " to uint 第" + i + "行,第"+ 0 + "列");
				}
				// CoinCurrent and CoinMax are parsed on their own; nothing here checks one against
				// the other.
				if(!uint.TryParse(tabs[1], out v.CoinCurrent))
				{
					throw new System.ArgumentException("数据有误:" + tabs[1] + " to uint 第" + i + "行,第"+ 1 + "列");
				}
				if(!uint.TryParse(tabs[2], out v.CoinMax))
				{
					throw new System.ArgumentException("数据有误:" + tabs[2] + " to uint 第" + i + "行,第"+ 2 + "列");
				}
				// Description cells are stored as they are; an empty cell gives an empty string,
				// not null.
				v.Descrip_Gold= tabs[3];
				v.Descrip_Coin= tabs[4];
				v.Descrip_Tank= tabs[5];
				if(_datas.ContainsKey(v.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + v.ID );
				}
				_datas.Add(v.ID, v);

            }
        }

        public static void LoadFromResources()
        {
			Clear ();
			string path = string.Empty;
			TextAsset ta = null;
			if (SysEnv.region == 6) {
				path = "Table/OpenBoxInfo.csv";
			} else {
				path = "Localization/Table_" + SysEnv.region + "/OpenBoxInfo.csv";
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
			// Clears before the asset check, so a missing asset leaves the table empty with loaded
			// true.
			Clear ();
			loaded = true;
			string path = string.Empty;
			TextAsset ta = null;
			if (SysEnv.region == 6) {
				path = "TableBin/OpenBoxInfo.bytes";
			} else {
				path = "Localization/TableBin_" + SysEnv.region + "/OpenBoxInfo.bytes";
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
                string file_o = "Table/OpenBoxInfo.csv";
                string data = FileUtils.ReadStringFromStreaming(file_o);
                Clear();
                LoadFromString(data);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("表OpenBoxInfo数据有误! ({0})", ex.Message));
            }
        }
        /// <summary>
        /// Clears rows and resets loaded, so the next read reloads the table instead of returning
        /// an empty one.
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }
        /// <summary>
        /// The null and count checks only skip the call; the dictionary object itself is kept.
        /// </summary>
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
        /// An unknown ID throws KeyNotFoundException from the indexer.
        /// </summary>
        public static OpenBoxInfo Get(uint ID)
        {
            return datas[ID];
        }
        public static uint GetCoinCurrent(uint ID)
        {
            return Get(ID).CoinCurrent;
        }
        public static uint GetCoinMax(uint ID)
        {
            return Get(ID).CoinMax;
        }
        public static string GetDescrip_Gold(uint ID)
        {
            return Get(ID).Descrip_Gold;
        }
        public static string GetDescrip_Coin(uint ID)
        {
            return Get(ID).Descrip_Coin;
        }
        public static string GetDescrip_Tank(uint ID)
        {
            return Get(ID).Descrip_Tank;
        }
    }
}
