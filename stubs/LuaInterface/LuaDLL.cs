// Stand-in for uLua's LuaInterface.LuaDLL, LuaTypes, LuaCSFunction and MonoPInvokeCallbackAttribute
// (uLua is not served here): the few Lua C API calls the game's wrap classes make, answered by the
// real Lua 5.4 of KeraLua.
using System;

namespace LuaInterface
{
    /// <summary>Lua's basic type codes (lua_type).</summary>
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    /// <summary>A C# function Lua can call: reads its arguments from the stack of L, returns how many values it pushed.</summary>
    public delegate int LuaCSFunction(IntPtr L);

    /// <summary>Marks a static method as called from native code (needed by Mono AOT in Unity); only a marker here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public static class LuaDLL
    {
        /// <summary>
        /// Raises a Lua error with message. Like the C function it does not return: it throws, and the
        /// call from Lua into the C# function turns that into a Lua error at the calling script line.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            throw new LuaScriptException(message);
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)(int)LuaState.LuaOf(L).Type(index);
        }

        public static int lua_gettop(IntPtr L)
        {
            return LuaState.LuaOf(L).GetTop();
        }
    }
}
