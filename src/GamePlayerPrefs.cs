/*
 * Keeps string settings in a dictionary that is loaded from, and saved to, a text file in
 * persistent storage through FileUtils. Nothing is read until the first HasKey call, and every
 * getter and SetString call HasKey first, so any of them triggers the load. Each entry is stored
 * as one line holding the key, a tab and the value. The int, long and float accessors convert
 * through that string form. Setters rewrite the whole file at once unless save is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayerPrefs 
{
    static GamePlayerPrefs m_instance;

    Dictionary<string, string> m_dicData;
    string m_filePath = "prefs.dat";

    public GamePlayerPrefs()
    {
    }

    /// <summary>
    /// Splits the text on newlines, then each line on tabs. A line that does not split into exactly
    /// two parts is skipped, and a repeated key keeps its last value. Example:
    /// "a&lt;tab&gt;1&lt;newline&gt;b&lt;tab&gt;2&lt;newline&gt;" gives a=1 and b=2, and the empty
    /// piece after the final newline is dropped.
    /// </summary>
    Dictionary<string, string> Read(string data)
    {
        Dictionary<string, string> dicData = new Dictionary<string, string>();
        string[] strs = data.Split('\n');
        foreach (string item in strs)
        {
            string[] temp = item.Split('\t');
            if (temp.Length != 2) continue;

            if (dicData.ContainsKey(temp[0]))
                dicData[temp[0]] = temp[1];
            else
                dicData.Add(temp[0],temp[1]);
        }
		return dicData;
    }

    string Write(Dictionary<string, string> dicData)
    {
        string s = string.Empty;
        foreach (var item in dicData)
        {
            s += string.Format("{0}\t{1}\n", item.Key, item.Value);
        }
        return s;
    }

    public static string GetString(string key)
    {
        if (HasKey(key))
        {
            return m_instance.m_dicData[key];
        }
        else
        {
            return string.Empty;
        }
    }

    public static void SetString(string key, string value, bool save = true)
    {
        if (HasKey(key))
        { }
       
        m_instance.m_dicData[key] = value;
        if (save)
            Save();
    }

    public static void Save()
    {
		FileUtils.WriteFileInPersistent(m_instance.m_filePath, m_instance.Write(m_instance.m_dicData));
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        if (HasKey(key))
        {
            // On a failed parse TryParse sets defaultValue to 0, so a stored "abc" returns 0 even
            // when the caller passed 5.
            int.TryParse(GetString(key), out defaultValue);
		}
        return defaultValue;
    }

    public static long GetLong(string key, long defaultValue = 0)
    {
        if (HasKey(key))
        {
            long.TryParse(GetString(key), out defaultValue);
        }
        return defaultValue;
    }

    public static void SetInt(string key, int value, bool save = true)
    {
        SetString(key, "" + value, save);
    }

    public static void SetLong(string key, long value, bool save = true)
    {
        SetString(key, "" + value, save);
    }

    public static float GetFloat(string key, float defaultValue = 0)
    {
        if (HasKey(key))
        {
            return float.Parse(GetString(key));
        }
        else
        {
            return defaultValue;
        }
    }

    public static void SetFloat(string key, float value, bool save = true)
    {
        SetString(key, "" + value, save);
    }

    public static bool HasKey(string key)
    {
        if (m_instance == null)
        {
            m_instance = new GamePlayerPrefs();
            string texts = string.Empty;
			if (FileUtils.ExistsInPersistent(m_instance.m_filePath))
			{
				FileUtils.ReadFileInPersistent(m_instance.m_filePath, ref texts);
			}
			if (texts == null)
			{
				return false;
			}
			m_instance.m_dicData = m_instance.Read(texts);
        }
        return m_instance.m_dicData.ContainsKey(key);
    }
}
