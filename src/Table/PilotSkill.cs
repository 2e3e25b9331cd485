/*
 * Keeps a static table of records keyed by ID. Each record has a ushort Type, three text fields,
 * an EffectKey and seven numeric effect values. The first read of datas or any lookup loads the
 * binary resource. LoadFromResources and LoadFromStreaming fill the same dictionary from
 * tab-separated text with 13 columns per row. Both parsers add to the shared dictionary and throw
 * on a repeated ID, so each loader clears it first. GetSkillsByType filters the whole table by
 * Type, and the instance method GetEffects returns one record's seven effect values as a list.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Table
{
    public class PilotSkill
    {
        public uint ID;
        public ushort Type;
        public string Name;
        public string Effect;
        public string Tips;
        public uint EffectKey;
        public uint EffectValue1;
        public uint EffectValue2;
        public uint EffectValue3;
        public uint EffectValue4;
        public uint EffectValue5;
        public uint EffectValue6;
        public uint EffectValue7;

        public PilotSkill()
        {
        }

        public PilotSkill(uint ID, ushort Type, string Name, string Effect, string Tips, uint EffectKey, uint EffectValue1, uint EffectValue2, uint EffectValue3, uint EffectValue4, uint EffectValue5, uint EffectValue6, uint EffectValue7)
        {
                    this.ID = ID;
                    this.Type = Type;
                    this.Name = Name;
                    this.Effect = Effect;
                    this.Tips = Tips;
                    this.EffectKey = EffectKey;
                    this.EffectValue1 = EffectValue1;
                    this.EffectValue2 = EffectValue2;
                    this.EffectValue3 = EffectValue3;
                    this.EffectValue4 = EffectValue4;
                    this.EffectValue5 = EffectValue5;
                    this.EffectValue6 = EffectValue6;
                    this.EffectValue7 = EffectValue7;
        }

        /// <summary>
        /// Column count a text row must have, one per field declared above, in the same order.
        /// </summary>
        private static int memberCount = 13;
        /// <summary>
        /// Shared static store. The parsers only add to it, so clearing is left to the loaders that
        /// call them.
        /// </summary>
        public static Dictionary<uint, PilotSkill> _datas = new Dictionary<uint, PilotSkill>();
        /// <summary>
        /// Set at the start of both the binary and text loads, so a load that throws partway is not
        /// retried by the datas getter.
        /// </summary>
        public static bool loaded = false;
        /// <summary>
        /// The first read loads the binary file. The text loaders also set loaded, so a later
        /// read keeps their rows.
        /// </summary>
        public static Dictionary<uint, PilotSkill> datas
        {
            get
            {
                if (!loaded)
                {
                    LoadBinFromResources();
                }
                return _datas;
            }
            set
            {
                // Swaps in another dictionary without touching loaded. While loaded is false, the
                // next read clears the new dictionary and loads the binary file into it.
                _datas = value;
            }
        }

        public static void LoadFromBinanry(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryReader stream = new BinaryReader(ms);
            // Header bytes are counted by the leading Int32 and skipped unread. The Int32 after
            // them gives how many records follow.
            int fieldLength = stream.ReadInt32();
            for (int i = 0; i < fieldLength; i++)
            {
                stream.ReadByte();
            }
            int recordLength = stream.ReadInt32();
            for (int i = 0; i < recordLength; i++)
            {
                // Reads fields in declaration order: UInt32, UInt16, three length-prefixed
                // strings, then eight UInt32 values. Any change in order or type shifts every
                // later read.
                PilotSkill t = new PilotSkill();
                t.ID = stream.ReadUInt32();
                t.Type = stream.ReadUInt16();
                // BinaryReader.ReadString reads a 7-bit-encoded length and then UTF-8 bytes, so
                // the strings have no fixed width and a record's size varies.
                t.Name = stream.ReadString();
                t.Effect = stream.ReadString();
                t.Tips = stream.ReadString();
                t.EffectKey = stream.ReadUInt32();
                t.EffectValue1 = stream.ReadUInt32();
                t.EffectValue2 = stream.ReadUInt32();
                t.EffectValue3 = stream.ReadUInt32();
                t.EffectValue4 = stream.ReadUInt32();
                t.EffectValue5 = stream.ReadUInt32();
                t.EffectValue6 = stream.ReadUInt32();
                t.EffectValue7 = stream.ReadUInt32();
                // A repeated ID throws midway, leaving the earlier records in the table.
                if (_datas.ContainsKey(t.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.ID);
                }
                _datas.Add(t.ID, t);
            }
            stream.Close();
            ms.Close();
        }

        public static void LoadFromString(string data)
        {
            loaded = true;
            string str = data;
            string[] rows = str.Split('\n');
            // Index 0 and 1 are header rows. Indices from 2 up are data rows and are the row
            // numbers reported in error messages.
            for (int i = 2; i < rows.Length; i++)
            {
                string row = rows[i];

                //Android 上读取txt文件后包含\r
                row = row.Replace("\r", string.Empty);

                // Skips blank rows such as the empty last piece after a trailing newline.
                if (string.IsNullOrEmpty(row)) continue;
                string[] fields = row.Split('\t');
                // A row with too few or too many tabs throws here, before any field is parsed; 12
                // tabs give the required 13 fields.
                if (fields.Length != memberCount)
                {
                    Debug.LogError("PilotSkill严重错误，表头和表数据长度不一样");
                    throw new ArgumentException("PilotSkill严重错误，表头和表数据长度不一样");
                }
                PilotSkill t = new PilotSkill();
                if (!uint.TryParse(fields[0], out t.ID))
                {
                    throw new ArgumentException("数据有误:" + fields[0] + " to uint 第" + i + "行,第0列");
                }
                // Type accepts only 0 to 65535, so a cell of 70000 throws.
                if (!ushort.TryParse(fields[1], out t.Type))
                {
                    throw new ArgumentException("数据有误:" + fields[1] + " to ushort 第" + i + "行,第1列");
                }
                // The three text columns are copied as they are, with no checks, and may be empty.
                t.Name = fields[2];
                t.Effect = fields[3];
                t.Tips = fields[4];
                if (!uint.TryParse(fields[5], out t.EffectKey))
                {
                    throw new ArgumentException("数据有误:" + fields[5] + " to uint 第" + i + "行,第5列");
                }
                // All seven effect values must be non-negative whole numbers that fit in a uint;
                // an empty cell throws rather than defaulting to zero.
                if (!uint.TryParse(fields[6], out t.EffectValue1))
                {
                    throw new ArgumentException("数据有误:" + fields[6] + " to uint 第" + i + "行,第6列");
                }
                if (!uint.TryParse(fields[7], out t.EffectValue2))
                {
                    throw new ArgumentException("数据有误:" + fields[7] + " to uint 第" + i + "行,第7列");
                }
                if (!uint.TryParse(fields[8], out t.EffectValue3))
                {
                    throw new ArgumentException("数据有误:" + fields[8] + " to uint 第" + i + "行,第8列");
                }
                if (!uint.TryParse(fields[9], out t.EffectValue4))
                {
                    throw new ArgumentException("数据有误:" + fields[9] + " to uint 第" + i + "行,第9列");
                }
                if (!uint.TryParse(fields[10], out t.EffectValue5))
                {
                    throw new ArgumentException("数据有误:" + fields[10] + " to uint 第" + i + "行,第10列");
                }
                if (!uint.TryParse(fields[11], out t.EffectValue6))
                {
                    throw new ArgumentException("数据有误:" + fields[11] + " to uint 第" + i + "行,第11列");
                }
                if (!uint.TryParse(fields[12], out t.EffectValue7))
                {
                    throw new ArgumentException("数据有误:" + fields[12] + " to uint 第" + i + "行,第12列");
                }
                if (_datas.ContainsKey(t.ID))
                {
                    throw new ArgumentException("数据有误,主键重复:" + t.ID);
                }
                _datas.Add(t.ID, t);
            }
        }

        public static void LoadFromResources()
        {
            PilotSkill.Clear();
            string filename = string.Empty;
            TextAsset textAsset = null;
            // Region 6 uses the base folder, and any other region uses a numbered folder; region
            // 2, for example, gives Localization/Table_2/PilotSkill.csv.
            if (SysEnv.region == 6)
            {
                filename = "Table/PilotSkill.csv";
            }
            else
            {
                filename = "Localization/Table_" + SysEnv.region + "/PilotSkill.csv";
            }
            textAsset = ResManager.Load2(filename) as TextAsset;
            // A missing or empty file is logged and the method returns with the table already
            // cleared.
            if (textAsset == null)
            {
                Debug.LogError(filename + " 不存在！！！！");
                return;
            }
            string content = textAsset.text;
            if (string.IsNullOrEmpty(content))
            {
                Debug.LogError(filename + " 没有内容");
                return;
            }
            LoadFromString(content);
        }

        public static void LoadBinFromResources()
        {
            PilotSkill.Clear();
            // Marked loaded before the asset is checked, so a missing binary file yields an empty
            // table that later reads keep.
            loaded = true;
            string filename = string.Empty;
            TextAsset textAsset = null;
            if (SysEnv.region == 6)
            {
                filename = "TableBin/PilotSkill.bytes";
            }
            else
            {
                filename = "Localization/TableBin_" + SysEnv.region + "/PilotSkill.bytes";
            }
            textAsset = ResManager.Load2(filename) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError(filename + " 不存在！！！！");
                return;
            }
            Byte[] bytes = textAsset.bytes;
            if (bytes == null || bytes.Length == 0)
            {
                Debug.LogError(filename + " 没有内容");
                return;
            }
            LoadFromBinanry(bytes);
        }

        /// <summary>
        /// Exceptions are caught and logged only. Since the table is cleared first, a second
        /// call does not fail on duplicate IDs.
        /// </summary>
        public static void LoadFromStreaming()
        {
            try
            {
                string filename = "Table/PilotSkill.csv";
                // Reading happens before Clear, so if the file cannot be read the old rows
                // survive.
                string content = FileUtils.ReadStringFromStreaming(filename);
                Clear();
                LoadFromString(content);
            }
            catch (Exception exception)
            {
                Debug.LogError(string.Format("表PilotSkill数据有误! ({0})", exception.Message));
            }
        }

        public static void UnLoad()
        {
            PilotSkill.Clear();
            // Resetting loaded makes the next read of datas load the binary file again.
            loaded = false;
        }

        public static void Clear()
        {
            if (_datas != null && _datas.Count > 0)
                _datas.Clear();
        }

        public static bool Contains(uint ID)
        {
            return datas.ContainsKey(ID);
        }

        public static PilotSkill Get(uint ID)
        {
            // Can trigger the first load through datas. An unknown ID throws KeyNotFoundException,
            // and every GetX accessor below inherits that behavior.
            return datas[ID];
        }

        public static ushort GetType(uint ID)
        {
            return Get(ID).Type;
        }

        public static string GetName(uint ID)
        {
            return Get(ID).Name;
        }

        public static string GetEffect(uint ID)
        {
            return Get(ID).Effect;
        }

        public static string GetTips(uint ID)
        {
            return Get(ID).Tips;
        }

        public static uint GetEffectKey(uint ID)
        {
            return Get(ID).EffectKey;
        }

        public static uint GetEffectValue1(uint ID)
        {
            return Get(ID).EffectValue1;
        }

        public static uint GetEffectValue2(uint ID)
        {
            return Get(ID).EffectValue2;
        }

        public static uint GetEffectValue3(uint ID)
        {
            return Get(ID).EffectValue3;
        }

        public static uint GetEffectValue4(uint ID)
        {
            return Get(ID).EffectValue4;
        }

        public static uint GetEffectValue5(uint ID)
        {
            return Get(ID).EffectValue5;
        }

        public static uint GetEffectValue6(uint ID)
        {
            return Get(ID).EffectValue6;
        }

        public static uint GetEffectValue7(uint ID)
        {
            return Get(ID).EffectValue7;
        }

        /// <summary>
        /// Scans every record on each call and returns a new list, empty when nothing matches.
        /// Records come in dictionary enumeration order, and a type outside 0 to 65535 can never
        /// match a ushort Type.
        /// </summary>
        public static List<PilotSkill> GetSkillsByType(int type)
        {
            List<PilotSkill> skills = new List<PilotSkill>();
            foreach (PilotSkill skill in datas.Values)
            {
                if (skill.Type == type)
                {
                    skills.Add(skill);
                }
            }
            return skills;
        }

        /// <summary>
        /// Instance method on one record. It returns EffectValue1 through EffectValue7 in that
        /// order, always seven items, zeros included, and leaves out EffectKey.
        /// </summary>
        public List<uint> GetEffects()
        {
            List<uint> effects = new List<uint>();
            effects.Add(EffectValue1);
            effects.Add(EffectValue2);
            effects.Add(EffectValue3);
            effects.Add(EffectValue4);
            effects.Add(EffectValue5);
            effects.Add(EffectValue6);
            effects.Add(EffectValue7);
            return effects;
        }
    }
}
