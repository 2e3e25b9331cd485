/*
 * Keeps a static table of int id to a Name3 string, with the same load paths and shared static map
 * as the other name tables. Random picks any row's key by its position in that map. Reading datas
 * before any load fetches the binary asset. The text loaders and Clear work on the same _datas
 * that Contains, Get and GetName3 read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class RandomName3
    {
        public int id;
        public string Name3;

        public RandomName3()
        {
        }

        public RandomName3(int id, string Name3)
        {
            this.id = id;
            this.Name3 = Name3;
        }

        static int memberCount = 2;
        public static Dictionary<int, RandomName3> _datas = new Dictionary<int, RandomName3>();
        /// <summary>
        /// The first read loads the binary table. Text loads also set loaded, so a later read
        /// keeps their rows.
        /// </summary>
        public static Dictionary<int, RandomName3> datas
        {
            get
            {
                // Clear leaves loaded true. After it, this returns an empty map. UnLoad resets
                // loaded, so the next read reloads.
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
            // This length only tells how many bytes to discard before the row count.
            var localNum = br.ReadInt32();
            for (var i = 0; i < localNum; i++)
            {
                br.ReadByte();
            }

            var num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                var p = new RandomName3();

                p.id = br.ReadInt32();
                p.Name3 = br.ReadString();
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
            // Setting loaded first keeps the getter from replacing text rows with the binary
            // table, even if parsing throws midway.
            loaded = true;
            var allData = data;
            var lines = allData.Split('\n');
    
            for (int i = 2; i < lines.Length; i++)
            {
                var line = lines[i];
                line = line.Replace("\r", string.Empty);
    
                if (string.IsNullOrEmpty(line))
                    continue;
    
                string[] parts = line.Split('\t');
   
                // A name holding a tab splits into three parts, and a row with only an id gives
                // one part; both throw here.
                if (parts.Length != memberCount)
                {
                    Debug.LogError("RandomName3严重错误，表头和表数据长度不一样");
                    throw new System.ArgumentException("RandomName3严重错误，表头和表数据长度不一样");
                }
    
                var p = new RandomName3();
                if (!int.TryParse(parts[0], out p.id))
                {
                    throw new System.ArgumentException("数据有误:" + parts[0] + " to int" + " 第" + i + "行,第0列");
                }
                
                p.Name3 = parts[1];
                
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
                path = "Table/RandomName3.csv";
            }
            else
            {
                // For a non-Mainland region the enum value's name is spliced into the folder, so a
                // value named X reads Localization/Table_X/RandomName3.csv.
                path = "Localization/Table_" + SysEnv.region + "/RandomName3.csv";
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
            // Because this comes before the asset check, a missing binary asset leaves an empty
            // map that datas keeps returning.
            loaded = true;
            string path = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == SysEnv.RegionType.Mainland)
            {
                path = "TableBin/RandomName3.bytes";
            }
            else
            {
                path = "Localization/TableBin_" + SysEnv.region + "/RandomName3.bytes";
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
                string path = "Table/RandomName3.csv";
                string data = FileUtils.ReadStringFromStreaming(path);
                // Clear comes after the read succeeds, so only a parse error can leave the table
                // partly filled.
                Clear();
                LoadFromString(data);
            }
            catch(System.Exception e)
            {
                Debug.LogError(string.Format("表RandomName3数据有误! ({0})", e.Message));
            }
        }

        public static void UnLoad()
        {
            Clear();
            loaded = false;
        }

        public static void Clear()
        {
            // Skips the call when the setter has stored null or the map is already empty.
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(int id)
        {
            return datas.ContainsKey(id);
        }

        public static RandomName3 Get(int id)
        {
            // Throws KeyNotFoundException when id is absent, and GetName3 passes that exception
            // on.
            return datas[id];
        }

        public static string GetName3(int id)
        {
            return Get(id).Name3;
        }

        public static int Random()
        {
            // Range(0, Count) excludes Count, so with 4 rows index is 0 to 3 and every row can be
            // chosen.
            int index = UnityEngine.Random.Range(0, datas.Count);
            System.Collections.Generic.Dictionary<int, RandomName3>.Enumerator ie =  datas.GetEnumerator();
            for (int i = 0; i < datas.Count; i++ )
            {
                if (ie.MoveNext())
                {
                    if (index == i)
                    {
                        // For index 0 the first MoveNext already lands on the chosen entry.
                        return ie.Current.Key;
                    }
                }else
                {
                    return 1;
                }
            }
            // With an empty map the loop never runs and the literal key 1 comes back; GetName3(1)
            // then throws unless id 1 exists.
            return 1;
        }
    }
}
