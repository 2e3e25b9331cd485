/*
 * Holds the mail reward table as a static dictionary keyed by ID, filled from a binary asset, a
 * text asset or a streaming file. Reading datas while loaded is false pulls in the binary asset,
 * so Contains, Get and the field getters load the table on first use. All loaders write into the
 * same shared _datas and throw on a repeated ID. UnLoad empties the rows and resets loaded, so the
 * next read loads again. HasReward is the one instance method and checks the first reward slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

namespace Table
{
    public partial class MailReward
    {
        /// <summary>
        /// Number of tab-separated cells each text row must split into, one per field read below.
        /// </summary>
        static int memberCount = 11;

        /// <summary>
        /// Shared by every loader and getter; rows from two loads pile up unless Clear runs between
        /// them.
        /// </summary>
        public static Dictionary<uint,MailReward> _datas = new Dictionary<uint,MailReward>();
        /// <summary>
        /// LoadBinFromResources sets this before its asset checks and LoadFromString sets it before
        /// parsing, so a missing asset or a row that throws still leaves it true.
        /// </summary>
        public static bool loaded = false;
        #region 读取接口

        /// <summary>
        /// The getter runs LoadBinFromResources only while loaded is false and then returns the
        /// same dictionary; the setter swaps the dictionary without touching loaded.
        /// </summary>
        public static Dictionary<uint, MailReward> datas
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
        /// Binary layout: an Int32 length, that many bytes that are skipped, an Int32 record count,
        /// then each record's fields in column order, with strings in BinaryReader's
        /// length-prefixed form. A count larger than the data makes the reader throw
        /// EndOfStreamException.
        /// </summary>
        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader br = new BinaryReader(ms);
            // For example, a leading 4 makes the loop below consume four bytes before the record
            // count is read.
            int charCount = br.ReadInt32();
            for (int i = 0; i < charCount; i++)
            {
                byte b = br.ReadByte();
            }

			int count = br.ReadInt32();
			for (int i = 0; i < count; i++) {
				MailReward a = new MailReward ();
				a.ID= br.ReadUInt32();
				a.Title= br.ReadString();
				a.Content= br.ReadString();
				a.RewardType1= br.ReadUInt32();
				a.RewardValue1= br.ReadUInt32();
				a.RewardType2= br.ReadUInt32();
				a.RewardValue2= br.ReadUInt32();
				a.RewardType3= br.ReadUInt32();
				a.RewardValue3= br.ReadUInt32();
				a.RewardType4= br.ReadUInt32();
				a.RewardValue4= br.ReadUInt32();
				// A repeated ID aborts the load; rows added before it stay in _datas.
				if(_datas.ContainsKey(a.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + a.ID);
				}
				_datas.Add(a.ID, a);
			}

            br.Close();
            ms.Close();
        }
        /// <summary>
        /// Splits on '\n', skips the first two lines, strips '\r' and ignores blank lines. Each
        /// remaining line must split on tabs into exactly memberCount cells. Any numeric cell that
        /// uint.TryParse rejects, such as "-1", "1.5" or an empty cell, throws with its column
        /// index.
        /// </summary>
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
                    Debug.LogError("MailReward严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("MailReward严重错误，表头和表数据长度不一样");
                }
                MailReward v = new MailReward();

				// The row in the message is the zero-based line index, so the third line of the
				// text is reported as 2.
				if(!uint.TryParse(tabs[0], out v.ID))
				{
					throw new System.ArgumentException("数据有误:" + tabs[0] + " to uint 第" + i + "行,第"+ 0 + "列");
				}
				v.Title= tabs[1];
				v.Content= tabs[2];
				if(!uint.TryParse(tabs[3], out v.RewardType1))
				{
					throw new System.ArgumentException("数据有误:" + tabs[3] + " to uint 第" + i + "行,第"+ 3 + "列");
				}
				if(!uint.TryParse(tabs[4], out v.RewardValue1))
				{
					throw new System.ArgumentException("数据有误:" + tabs[4] + " to uint 第" + i + "行,第"+ 4 + "列");
				}
				if(!uint.TryParse(tabs[5], out v.RewardType2))
				{
					throw new System.ArgumentException("数据有误:" + tabs[5] + " to uint 第" + i + "行,第"+ 5 + "列");
				}
				if(!uint.TryParse(tabs[6], out v.RewardValue2))
				{
					throw new System.ArgumentException("数据有误:" + tabs[6] + " to uint 第" + i + "行,第"+ 6 + "列");
				}
				if(!uint.TryParse(tabs[7], out v.RewardType3))
				{
					throw new System.ArgumentException("数据有误:" + tabs[7] + " to uint 第" + i + "行,第"+ 7 + "列");
				}
				if(!uint.TryParse(tabs[8], out v.RewardValue3))
				{
					throw new System.ArgumentException("数据有误:" + tabs[8] + " to uint 第" + i + "行,第"+ 8 + "列");
				}
				if(!uint.TryParse(tabs[9], out v.RewardType4))
				{
					throw new System.ArgumentException("数据有误:" + tabs[9] + " to uint 第" + i + "行,第"+ 9 + "列");
				}
				if(!uint.TryParse(tabs[10], out v.RewardValue4))
				{
					throw new System.ArgumentException("数据有误:" + tabs[10] + " to uint 第" + i + "行,第"+ 10 + "列");
				}
				if(_datas.ContainsKey(v.ID))
				{
					throw new System.ArgumentException("数据有误,主键重复:" + v.ID );
				}
				_datas.Add(v.ID, v);

            }
        }

        /// <summary>
        /// This loads the text table and, like LoadBinFromResources, sets loaded (in
        /// LoadFromString). The next read of datas will therefore keep the text rows and not load
        /// the binary asset.
        /// </summary>
        public static void LoadFromResources()
        {
			// Clears before loading, but loaded only changes once LoadFromString runs, so a
			// missing or empty asset leaves it as it was.
			Clear ();
			string path = string.Empty;
			TextAsset ta = null;
			// Region 6 reads the base Table folder and any other region reads its own folder, e.g.
			// region 3 gives "Localization/Table_3/MailReward.csv".
			if (SysEnv.region == 6) {
				path = "Table/MailReward.csv";
			} else {
				path = "Localization/Table_" + SysEnv.region + "/MailReward.csv";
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
        /// <summary>
        /// Loaded is set before the asset checks, so a missing or empty asset leaves an empty table
        /// that later reads of datas return without another attempt.
        /// </summary>
        public static void LoadBinFromResources()
		{
			Clear ();
			loaded = true;
			string path = string.Empty;
			TextAsset ta = null;
			if (SysEnv.region == 6) {
				path = "TableBin/MailReward.bytes";
			} else {
				path = "Localization/TableBin_" + SysEnv.region + "/MailReward.bytes";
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
        /// <summary>
        /// Parse errors are only logged here. Rows added before the failing line remain, and
        /// Clear runs first, so calling this after another load does not throw on duplicate keys.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string file_o = "Table/MailReward.csv";
                string data = FileUtils.ReadStringFromStreaming(file_o);
                // Clear runs only after the file has been read, so if the read throws, the
                // existing rows are kept.
                Clear();
                LoadFromString(data);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("表MailReward数据有误! ({0})", ex.Message));
            }
        }
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }
        /// <summary>
        /// Skips the call when _datas is null, which the datas setter allows.
        /// </summary>
        public static void Clear()
        {
            if (_datas != null && _datas.Count !=0)
            {
                _datas.Clear();
            }
        }
        /// <summary>
        /// Goes through datas, so checking an unloaded table triggers the binary load.
        /// </summary>
        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }
        /// <summary>
        /// An ID not in the table makes the indexer throw KeyNotFoundException, and every field
        /// getter below inherits this; call Contains first when the ID may be absent.
        /// </summary>
        public static MailReward Get(uint ID)
        {
            return datas[ID];
        }
        public static string GetTitle(uint ID)
        {
            return Get(ID).Title;
        }
        public static string GetContent(uint ID)
        {
            return Get(ID).Content;
        }
        public static uint GetRewardType1(uint ID)
        {
            return Get(ID).RewardType1;
        }
        public static uint GetRewardValue1(uint ID)
        {
            return Get(ID).RewardValue1;
        }
        public static uint GetRewardType2(uint ID)
        {
            return Get(ID).RewardType2;
        }
        public static uint GetRewardValue2(uint ID)
        {
            return Get(ID).RewardValue2;
        }
        public static uint GetRewardType3(uint ID)
        {
            return Get(ID).RewardType3;
        }
        public static uint GetRewardValue3(uint ID)
        {
            return Get(ID).RewardValue3;
        }
        public static uint GetRewardType4(uint ID)
        {
            return Get(ID).RewardType4;
        }
        public static uint GetRewardValue4(uint ID)
        {
            return Get(ID).RewardValue4;
        }
		/// <summary>
		/// Only the first slot decides: a row with RewardType1 of 0 reports no reward even when
		/// slots 2 to 4 are filled.
		/// </summary>
		public bool HasReward () {
			if(RewardType1 == 0) {
				return false;
			}
			return true;
		}
    }
}
