/*
 * Keeps a static table of int id to a Name1 string, loaded the same ways as the other tables here.
 * It builds random player names by pairing a random Name1 with a random Name2 from RandomName2.
 * Rows live in the shared map _datas, and reading datas loads the binary asset once unless a load
 * has already set loaded. Random walks the map's enumerator to a randomly chosen position and
 * returns the key found there.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class RandomName1
    {
        public int id;
        public string Name1;

        public RandomName1()
        {
        }

        public RandomName1(int id, string Name1)
        {
            this.id = id;
            this.Name1 = Name1;
        }

        static int memberCount = 2;
        public static Dictionary<int, RandomName1> _datas = new Dictionary<int, RandomName1>();
        /// <summary>
        /// The first read loads the binary table. Text loads also set loaded, so reading this
        /// after a text load keeps those rows and does not reload from the binary file.
        /// </summary>
        public static Dictionary<int, RandomName1> datas
        {
            get
            {
                // Clear leaves loaded true. After it, this returns an empty map and does not
                // reload. UnLoad resets loaded, so the next read reloads.
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return _datas;
            }
            set { _datas = value; }
        }

        public static bool loaded = false;
        public static void LoadFromBinanry(byte[] bytes)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);
            System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
            // The bytes counted by this Int32 are read and discarded, not parsed.
            var localNum = br.ReadInt32();
            for (var i = 0; i < localNum; i++)
            {
                br.ReadByte();
            }

            var num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                var p = new RandomName1();

                // Each row is an Int32 id followed by a BinaryReader string: a 7-bit-encoded byte
                // length, then that many UTF-8 bytes.
                p.id = br.ReadInt32();
                p.Name1 = br.ReadString();
                if (_datas.ContainsKey(p.id))
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + p.id);
                }
                _datas.Add(p.id, p);
            }
            br.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            loaded = true;
            var allData = data;
            var lines = allData.Split('\n');
    
            for (int i = 2; i < lines.Length; i++)
            {
                var line = lines[i];
                line = line.Replace("\r", string.Empty);
    
                if (string.IsNullOrEmpty(line))
                    continue;
    
                // Because the line splits on tabs, a Name1 containing a tab yields three parts and
                // fails the column check below.
                string[] parts = line.Split('\t');
   
                if (parts.Length != memberCount)
                {
                    Debug.LogError("RandomName1严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("RandomName1严重错误，表头和表数据长度不一样");
                }
    
                var p = new RandomName1();
                if (!int.TryParse(parts[0], out p.id))
                {
                    throw new System.ArgumentException("数据有误:" + parts[0] + " to int" + " 第" + i + "行,第0列");
                }
                
                // Taken verbatim once carriage returns are removed, so leading or trailing spaces
                // stay part of the name.
                p.Name1 = parts[1];
                
                if (_datas.ContainsKey(p.id))
                {
                    throw new System.ArgumentException("数据有误,主键重复:" + p.id);
                }
                _datas.Add(p.id, p);
            }
        }

        public static void LoadFromResources()
        {
            Clear();
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "Table/RandomName1.csv";
            }
            else
            {
                path = "Localization/Table_" + SysEnv.region + "/RandomName1.csv";
            }
            textAsset = ResManager.Load2(path) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            var data = textAsset.text;
            if (string.IsNullOrEmpty(data))
            {
                Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromString(data);
        }

        public static void LoadBinFromResources()
        {
            Clear();
            loaded = true;
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "TableBin/RandomName1.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/RandomName1.bytes";
            }
            textAsset = ResManager.Load2(path) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError(path + " 不存在！！！！");
                return;
            }
            var data = textAsset.bytes;
            if (data == null || data.Length == 0)
            {
                Debug.LogError(path + " 没有内容");
                return;
            }
            LoadFromBinanry(data);
        }

        public static void LoadFromStreaming()
        {
            try
            {
                string path = "Table/RandomName1.csv";
                string data = FileUtils.ReadStringFromStreaming(path);
                // Clear runs only after the streaming read succeeds, so a missing file keeps the
                // rows already loaded.
                Clear();
                LoadFromString(data);
            }
            catch(System.Exception e)
            {
                Debug.LogError(string.Format("表RandomName1数据有误! ({0})", e.Message));
            }
        }

        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(int id)
        {
            return datas.ContainsKey(id);
        }

        public static RandomName1 Get(int id)
        {
            return datas[id];
        }

        public static string GetName1(int id)
        {
            return Get(id).Name1;
        }

        /// <summary>
        /// Either half may throw KeyNotFoundException if its Random returns the fallback key 1 and
        /// that table has no key 1.
        /// </summary>
        public static string RandomPlayerName()
        {
            return GetName1( RandomName1.Random()) + RandomName2.GetName2(RandomName2.Random());
        }

        public static int Random()
        {
            Debug.Log("data couont "+datas.Count);
            // Unity's integer Range includes the minimum and excludes the maximum, so with 5 rows
            // index is 1 to 4 and position 0 is never the one returned.
            int index = UnityEngine.Random.Range(1, datas.Count);
            System.Collections.Generic.Dictionary<int, RandomName1>.Enumerator ie = datas.GetEnumerator();
            // datas.Count is read through the getter on every pass; the loop advances the
            // enumerator once per position and stops at position index.
            for (int i = 0; i < datas.Count; i++)
            {
                if (ie.MoveNext())
                {
                    if (index == i)
                    {
                        // For index 3 the enumerator has moved four times, so this is the fourth
                        // key in enumeration order.
                        return ie.Current.Key;
                    }
                }else
                {
                    return 1;
                }
            }
            // Reached when the map is empty or no position matched, and returns the literal key 1.
            return 1;
        }
    }
}
