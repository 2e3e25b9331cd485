/*
 * Holds a word list as a static dictionary keyed by the word itself, so lookups are exact matches
 * on the whole string. The first read of datas loads the region's binary asset, while the text
 * loaders parse a one-column table. All loaders share _datas and the loaded flag, and UnLoad
 * empties the set and forces a reload on the next read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
namespace Table
{
	public class DirtyWords
	{
		#region struct define

		/// <summary>
		/// 脏话
		/// </summary>
		public string DirtyWord;


		public DirtyWords()
		{
		}

		public DirtyWords(string DirtyWord)
		{
			this.DirtyWord = DirtyWord;
		}
		#endregion
		#region static define

		/// <summary>
		/// 数值长度
		/// </summary>
		private static int memberCount = 1;

		/// <summary>
		/// Keys use the default string comparer, so matching is ordinal and case-sensitive: a word
		/// stored in lower case does not match its upper-case form.
		/// </summary>
		public static Dictionary<string, global::Table.DirtyWords> _datas = new Dictionary<string, global::Table.DirtyWords>();

		public static bool loaded = false;

		public static Dictionary<string, global::Table.DirtyWords> datas
		{
			get{
				if(! loaded)
				{
					LoadBinFromResources();
				}
				return _datas;
			}
			set{
				_datas = value;
			}
		}

		#endregion
		#region interface
		/// <summary>
		/// 从二进制流里边读出数据
		/// </summary>
		/// <param name="bytes"></param>
		public static void LoadFromBinanry(byte[] bytes)
		{
			MemoryStream ms = new MemoryStream(bytes);
			BinaryReader sr = new BinaryReader(ms);
			int n = sr.ReadInt32();
			for(int i = 0; i < n; ++i)
			{
				byte s =  sr.ReadByte();//ignore
			}
			int count = sr.ReadInt32();
			for(int i = 0; i < count; ++i)
			{
				Table.DirtyWords item = new global::Table.DirtyWords();
				// Each record is a single length-prefixed string from BinaryReader.ReadString, so
				// a count of 2 reads two such strings and nothing else.
				item.DirtyWord = sr.ReadString();
					
				// The same word appearing twice throws, and the earlier words stay in the table.
				if (_datas.ContainsKey(item.DirtyWord))
				{
					throw new ArgumentException("数据有误,主键重复:" + item.DirtyWord);
				}

				_datas.Add(item.DirtyWord, item);
			}
			sr.Close();
			ms.Close();
		}


		/// <summary>
		/// 从Excel中拷贝出来的数据初始化DirtyWords
		/// </summary>
		/// <param name="data"></param>
		public static void LoadFromString(string data)
		{
			loaded = true;
			string content = data;
 			string[] lines = content.Split(new char[] { '\n' });
 			for(int i = 2; i < lines.Length; ++i)
			{
				string line = lines[i];

				line = line.Replace("\r", string.Empty);  // remove Enter
				if (string.IsNullOrEmpty(line))
				{
					continue;
				}
				
				string[] words = line.Split(new[] { '\t' });
				// With one column, any tab inside a line yields two or more cells and throws, so a
				// line must hold just the word.
				if (words.Length != memberCount)
				{
					Debug.LogError("DirtyWords严重错误，表头和表数据长度不一样");
					throw new ArgumentException("DirtyWords严重错误，表头和表数据长度不一样");
				}

				Table.DirtyWords item = new global::Table.DirtyWords();
				// The word is kept as written once carriage returns are removed. Leading or
				// trailing spaces stay part of the key.
				item.DirtyWord = words[0];

				if (_datas.ContainsKey(item.DirtyWord))
				{
					throw new ArgumentException("数据有误,主键重复:" + item.DirtyWord);
				}

				_datas.Add(item.DirtyWord, item);			
			}
			
		}

		/// <summary>
		/// 从Resources中初始化DirtyWords对象集合
		/// </summary>
		public static void LoadFromResources()
		{
			Clear();
			string path = string.Empty;
			TextAsset binFile = null;
			if(SysEnv.region == 6)
			{
				path = "Table/DirtyWords.csv";
			}
			else
			{
				path = "Localization/Table_" + SysEnv.region + "/DirtyWords.csv";
			}
			binFile = ResManager.Load2(path) as TextAsset;
			if (binFile == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			
			string content = binFile.text;
			
			
			if (string.IsNullOrEmpty(content))
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			
			LoadFromString(content);
		}

		/// <summary>
		/// 从Resources中初始化DirtyWords对象集合
		/// </summary>
		public static void LoadBinFromResources()
		{
			Clear();
			loaded = true;
			string path = string.Empty;
			TextAsset binFile = null;
			// Region 6 reads TableBin/DirtyWords.bytes; any other region reads
			// Localization/TableBin_ followed by the region number and /DirtyWords.bytes.
			if(SysEnv.region == 6)
			{
				path = "TableBin/DirtyWords.bytes";
			}
			else
			{
				path = "Localization/TableBin_" + SysEnv.region + "/DirtyWords.bytes";
			}
			binFile = ResManager.Load2(path) as TextAsset;
			if (binFile == null)
			{
				Debug.LogError(path + " 不存在！！！！");
				return;
			}
			byte[] bytes = binFile.bytes;
			
			if (bytes == null || bytes.Length == 0)
			{
				Debug.LogError(path + " 没有内容");
				return;
			}
			
			LoadFromBinanry(bytes);
		}
		
		/// <summary>
        /// 从Streaming中初始化DirtyWords对象集合
		/// </summary>
		public static void LoadFromStreaming()
		{
			try
			{
				string path = "Table/DirtyWords.csv";
				// The file is read before Clear, so a failed read keeps the current words. Any
				// exception from reading or parsing is only logged.
				string content = FileUtils.ReadStringFromStreaming(path);
				Clear();
				LoadFromString(content);
			}
			catch (Exception exp)
			{
				Debug.LogError(string.Format("表DirtyWords数据有误! ({0})", exp.Message));
			}
		}
        /// <summary>
        /// 卸载_datas
        /// </summary>
        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }
		/// <summary>
		/// 清空_datas
		/// </summary>
		public static void Clear()
		{
			if (null != _datas && _datas.Count > 0)
			{
				_datas.Clear();
			}
		}

		#endregion

		#region defines

		/// <summary>
		/// 存在性判断
		/// </summary>
		/// <param name="DirtyWord"></param>
		/// <returns></returns>
		public static bool Contains(string DirtyWord)
		{
			// Matches only a whole stored word, not a word contained in a longer text. A null
			// argument makes the dictionary throw ArgumentNullException.
			return datas.ContainsKey(DirtyWord);		
		}
		
		/// <summary>
		/// 获取数据
		/// </summary>
		/// <param name="DirtyWord"></param>
		/// <returns>DirtyWords</returns>
		public static DirtyWords Get(string DirtyWord)
		{
			// Throws KeyNotFoundException when the word is absent. The returned row holds only
			// that same word.
			return datas[DirtyWord];
		}
		#endregion
		#region const

		#endregion
	}
}
