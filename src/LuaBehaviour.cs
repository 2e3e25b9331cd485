/*
 * Runs a Lua module alongside a UIController. _Awake stores the game objects, takes the module
 * name from the text after the last dot of script, runs the script and calls the module's Awake.
 * Start, OnInit, OnExit and OnDestroy then call Lua functions of the same name when they exist.
 * Awake and Start pass the game objects, OnInit passes the parameters, and OnExit and OnDestroy
 * pass nothing.
 */
using LuaInterface;
using UnityEngine;
using System;

public class LuaBehaviour : UIController
{    
    public string script;

    /// <summary>
    /// Lookup prefix. For example, "a.b.Panel" gives "Panel", so OnInit looks up "Panel.OnInit".
    /// </summary>
    private string luaTable;

    public GameObject[] gos;

    public Parameters p;

    void Awake()
    {
    }

    public void _Awake(GameObject[] gameObjects)
    {
        gos = gameObjects; 

        luaTable = script.Substring(script.LastIndexOf('.') + 1);
        Util.Log(luaTable);
        LuaClient.Instance.LuaScriptManager.DoFile(script);
        if (!string.IsNullOrEmpty(script))
        {
            var luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaTable + ".Awake");
            if (luaFunction != null)
                luaFunction.Call(gos);
        }
    }

    void Start() 
    {
        if (!string.IsNullOrEmpty(script))
        {
            var luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaTable + ".Start");
            if (luaFunction != null)
                luaFunction.Call(gos);
        }
    }

    void OnDestroy()
    {
        if (!string.IsNullOrEmpty(script) && LuaScriptMgr.Instance != null)
        {
            var luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaTable + ".OnDestroy");
            if (luaFunction != null)
                luaFunction.Call();
        }
    }

    public override void OnInit(Parameters param)
    {
        // The parameters are stored before the Lua call, even when script is empty.
        p = param;

        if (!string.IsNullOrEmpty(script))
        {
            LuaFunction luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaTable + ".OnInit");
            if (luaFunction != null)
                luaFunction.Call(param);
        }
    }

    public override void OnExit()
    {
        if (!string.IsNullOrEmpty(script))
        {
            LuaFunction luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaTable + ".OnExit");
            if (luaFunction != null)
                luaFunction.Call();
        }
    }
}
