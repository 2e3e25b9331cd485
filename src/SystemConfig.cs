/*
 * Lazily created singleton that reads configuration values from the global Lua state. On first
 * access to Instance it runs Config/Parameters once and copies DAMAGERATE into
 * DataWrapper.PlayerTank. The getters read a global by name and convert it, and the string helpers
 * flatten numbers, strings and nested tables into text inside braces. Destroy drops the instance,
 * so the next access runs the file again.
 */
using System;
using LuaInterface;
using UnityEngine;

public class SystemConfig
{
    private static SystemConfig m_instance = null;

    public static SystemConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                // m_instance is set before the file runs, so GetIntFromNumber below can be called
                // on it.
                m_instance = new SystemConfig();
                {
                    LuaClient.Instance.LuaScriptManager.lua.DoFile("Config/Parameters");
                    DataWrapper.PlayerTank.DAMAGERATE = m_instance.GetIntFromNumber("DAMAGERATE");
                    Util.Log("------------;   Config/Parameters  ;");
                }
            }
            return m_instance;
        }
    }

    public static void Destroy()
    {
        m_instance = null;
    }

    public object this[string key]
    {
        get { return LuaClient.Instance.LuaScriptManager.lua[key]; }
    }

    /// <summary>
    /// 返回的是Lua的值类型
    /// </summary>
    /// <param name="key">Lua中定义的变量名</param>
    /// <returns></returns>
    public double GetNumber(string key)
    {
        return (LuaClient.Instance.LuaScriptManager.lua.GetNumber(key));
    }

    public string GetString(string key)
    {
        return LuaClient.Instance.LuaScriptManager.lua.GetString(key);
    }

    /// <summary>
    /// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    public int GetIntFromNumber(string key)
    {
        return (int)GetNumber(key);
    }

    public float GetFloatFromNumber(string key)
    {
        return (float)GetNumber(key);
    }
    /// <summary>
    /// This is a direct cast, so a value that is neither null nor a LuaTable throws
    /// InvalidCastException; GetLuaTableFromKey returns null instead.
    /// </summary>
    public LuaTable GetLuaTable(string key)
    {
        return (LuaTable)this[key];
    }

    /// <summary>
    /// Walks indices 1 to Count. Numbers are truncated to integers, strings are copied and nested
    /// tables are recursed into; any other value adds nothing, but its comma stays. Example: {1.5,
    /// "a", {2, 3}} gives "{1,a,{2,3}}", and an empty table gives "{}".
    /// </summary>
    public string GetStringFromLuaTable(LuaTable table)
    {
        string s = string.Empty;
        s += "{";
        for (int i = 1; i <= table.Count; ++i)
        {
            object o = table[i];
            if (o is double)
            {
                s += string.Format("{0}", (int)(double)o);
            }
            else if (o is string)
            {
                s += string.Format("{0}", (string)o);
            }
            else if (o is LuaTable)
            {
                s += string.Format("{0}", GetStringFromLuaTable((LuaTable)o));
            }
            if (i != table.Count)
            {
                s += ",";
            }
        }
        s += "}";
        return s;
    }

    /// <summary>
    /// 调试用的，只使用于lua直接表里的配置，获取的String都有{}
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public LuaTable GetLuaTableFromKey(string key)
    {
        object o = this[key];
        if (o is LuaTable)
        {
            return (LuaTable)o;
        }
        return null;
    }

    /// <summary>
    /// Returns an empty string for a missing value or for any type other than number, string or
    /// table.
    /// </summary>
    public string GetStringFromKey(string key)
    {
        string s = string.Empty;
        object o = this[key];
        if (o == null)
            return string.Empty;
        if (o is double)
        {
            s += string.Format("{0}", (int)(double)o);
        }
        else if (o is string)
        {
            s += string.Format("{0}", (string)o);
        }
        else if (o is LuaTable)
        {
            s += string.Format("{0}", GetStringFromLuaTable((LuaTable)o));
        }
        return s;
    }
}
