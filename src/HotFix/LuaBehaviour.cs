/*
 * Connects a Unity component's lifecycle to a Lua module named by the script path. _Awake must run
 * first: it runs the script file, takes the module name from the text after the last dot, calls
 * the module's Awake with the given game objects, and keeps the first returned value as the Lua
 * table. Start, Update, OnEnable, OnDisable and OnDestroy then forward to Lua functions of the
 * same name through CallLuaFunc, each passing that table as the only argument. OnDestroy releases
 * the table after its Lua call.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace HotFix {
    public class LuaBehaviour : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Holds the table that Lua Awake returned. It stays null when Awake is missing or returns
        /// something other than a table, and callbacks then receive null.
        /// </summary>
        public LuaTable luatable = null;//被Lua调用的表！

        public string script;

        /// <summary>
        /// Prefix for every Lua function lookup. For example, script "ui.shop.ShopPanel" gives
        /// "ShopPanel", so Update looks up "ShopPanel.Update".
        /// </summary>
        string luaScrpitName;

        public GameObject[] gos;

        public Parameters p;

        /// <summary>
        /// Reused argument list, cleared before each call so that only the table is passed.
        /// </summary>
        List<object> objList = new List<object>();

        protected void CallLuaFunc(string funcName)
        {
            if (!string.IsNullOrEmpty(script) && LuaScriptMgr.Instance != null)
            {
                LuaFunction luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaScrpitName + '.' + funcName);
                if (luaFunction != null)
                {
                    objList.Clear();
                    objList.Add(luatable);//必传！！！
                    luaFunction.Call(objList.ToArray());
                }
            }
        }

        void Awake()
        {
        }

        public void _Awake(GameObject[] gameObjects)
        {
            gos = gameObjects;

            // With no dot in script, LastIndexOf returns -1 and +1 makes it 0, so the whole string
            // becomes the name.
            luaScrpitName = script.Substring(script.LastIndexOf('.') + 1);
            Util.Log(luaScrpitName);
            LuaClient.Instance.LuaScriptManager.DoFile(script);
            if (!string.IsNullOrEmpty(script))
            {
                var luaFunction = LuaClient.Instance.LuaScriptManager.GetLuaFunction(luaScrpitName + ".Awake");
                if (luaFunction != null)
                {
                    // Call returns the Lua results as an array. Only the first is kept, and the as
                    // cast leaves luatable null when that result is not a table.
                    object[] o = luaFunction.Call(gameObjects);//作为返回单子，获取Awake的第一个参数用来保存。
                    luatable = o[0] as LuaTable;
                }
                    
            }
        }

        void Start()
        {
            CallLuaFunc("Start");
        }

        void Update()
        {
            CallLuaFunc("Update");
        }

        void OnDestroy()
        {
            CallLuaFunc("OnDestroy");

            // Release and Dispose run after the Lua OnDestroy, so that function still receives a
            // live table.
            if (luatable != null)
            {
                luatable.Release();
                luatable.Dispose();
            }
        }

        private void OnEnable()
        {
            CallLuaFunc("OnEnable");
        }

        private void OnDisable()
        {
            CallLuaFunc("OnDisable");
        }
    }
}
