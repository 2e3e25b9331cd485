/*
 * On Start, makes sure a LuaScriptMgr exists, takes its Lua state and runs the Lua source named by
 * m_script. Subclasses extend Initilize to read values after the script has run.
 */
using UnityEngine;
using LuaInterface;

public class LuaComponent : MonoBehaviour
{
    public string m_script;

    protected LuaState lua;
    
    // Use this for initialization
    void Start()
    {
        Initilize();
    }

    protected virtual void Initilize()
    {
        // LuaScriptMgr must be started first
        if (LuaScriptMgr.Instance == null)
        {
            LuaScriptMgr luaScriptMgr = new LuaScriptMgr();
            luaScriptMgr.Start();
        }

        lua = LuaScriptMgr.Instance.lua;

        Util.Log(m_script);
        
        lua.DoString(LuaUtils.LoadLua(m_script));
    }

}
