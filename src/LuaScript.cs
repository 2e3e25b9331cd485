/*
 * Plain-class counterpart of LuaComponent. Initilize records the script name, makes sure a
 * LuaScriptMgr exists, runs the named Lua source in its state, and then calls RegisterFunc, which
 * subclasses override to fetch functions once the script is loaded.
 */
using UnityEngine;
using LuaInterface;

public class LuaScript
{
    public string m_script;
    protected LuaState lua;

    // Use this for initialization
    public void Initilize(string scriptName)
    {
        m_script = scriptName;
        // LuaScriptMgr must be started first
        if (LuaScriptMgr.Instance == null)
        {
            LuaScriptMgr luaScriptMgr = new LuaScriptMgr();
            luaScriptMgr.Start();
        }

        lua = LuaScriptMgr.Instance.lua;

        lua.DoString(LuaUtils.LoadLua(m_script));

        RegisterFunc();
    }

    protected virtual void RegisterFunc()
    {
    }
}
