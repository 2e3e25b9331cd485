/*
 * Holds the message table, rows of an ID, a byte Type and a Tip string, loaded like the other
 * tables: lazily from a binary asset, or on demand from text. Besides lookups by ID it groups rows
 * by Type. GetListByType scans every row for one type. GetOneTipByType picks one of those rows at
 * random and returns its tip with escape sequences turned into real characters.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text.RegularExpressions;

namespace Table
{
    public partial class Message
    {
        /// <summary>
        /// Three cells per text row: ID, Type and Tip.
        /// </summary>
        static int memberCount = 3;

        public static Dictionary<uint,Message> _datas = new Dictionary<uint,Message>();
        public static bool loaded = false;
        #region 读取接口

        public static Dictionary<uint, Message> datas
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
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader br = new BinaryReader(ms);
            int charCount = br.ReadInt32();
            for (int i = 0; i < charCount; i++)
            {
                byte b = br.ReadByte();
            }

			int count = br.ReadInt32();
			for (int i = 0; i < count; i++) {
				Message a = new Message ();
				a.ID= br.ReadUInt32();
				// Type takes a single byte in the binary form.
				a.Type= br.ReadByte();
				a.Tip= br.ReadString();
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
                    Debug.LogError("Message严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("Message严重错误，表头和表数据长度不一样");
                }
                Message v = new Message();

				if(!uint.TryParse(tabs[0], out v.ID))
				{
					throw new System.ArgumentException("数据有误:" + tabs[0] + " to uint 第" + i + "行,第"+ 0 + "列");
				}
				// byte.TryParse rejects values outside 0 to 255, such as 256 or -1, and the load
				// throws with column 1.
				if(!byte.TryParse(tabs[1], out v.Type))
				{
					throw new System.ArgumentException("数据有误:" + tabs[1] + " to byte 第" + i + "行,第"+ 1 + "列");
				}
				// The tip is stored as written; escape sequences in it stay as text until
				// GetTipUnescape runs.
				v.Tip= tabs[2];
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
				path = "Table/Message.csv";
			} else {
				path = "Localization/Table_" + SysEnv.region + "/Message.csv";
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
			if (SysEnv.region == 6) {
				path = "TableBin/Message.bytes";
			} else {
				path = "Localization/TableBin_" + SysEnv.region + "/Message.bytes";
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
                string file_o = "Table/Message.csv";
                string data = FileUtils.ReadStringFromStreaming(file_o);
                Clear();
                LoadFromString(data);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("表Message数据有误! ({0})", ex.Message));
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
        public static Message Get(uint ID)
        {
            return datas[ID];
        }
        public static byte GetType(uint ID)
        {
            return Get(ID).Type;
        }
        public static string GetTip(uint ID)
        {
            return Get(ID).Tip;
        }
        /// <summary>
        /// Regex.Unescape turns a backslash followed by n into a newline and similar; a malformed
        /// escape makes it throw.
        /// </summary>
        public static string GetTipUnescape(uint ID)
        {
            return Regex.Unescape(GetTip(ID));
        }
        /// <summary>
        /// Integer Random.Range excludes its upper bound, so each of n matching IDs has chance 1/n.
        /// With no row of the type the list is empty, Range returns 0, and indexing the list
        /// throws.
        /// </summary>
        public static string GetOneTipByType(byte type)
        {
            var uids = GetListByType(type);
            uint uid = uids[UnityEngine.Random.Range(0, uids.Count)];
            return GetTipUnescape(uid);
        }
        /// <summary>
        /// Walks every row on each call, and the result follows the dictionary's enumeration order.
        /// </summary>
        public static List<uint> GetListByType(byte type)
        {
            var res = new List<uint>();
            foreach (var item in datas)
            {
                if (item.Value.Type == type)
                {
                    res.Add(item.Key);
                }
            }
            return res;
        }
    }
}
