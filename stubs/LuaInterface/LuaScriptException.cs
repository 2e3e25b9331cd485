// Stand-in for uLua's LuaInterface.LuaScriptException (uLua is not served here): a Lua error (load,
// run, or luaL_error) surfacing in C#. The message is Lua's error message followed by its traceback.
using System;

namespace LuaInterface
{
    public class LuaScriptException : Exception
    {
        public LuaScriptException(string message) : base(message)
        {
        }
    }
}
