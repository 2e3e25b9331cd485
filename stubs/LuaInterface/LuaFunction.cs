// Stand-in for uLua's LuaInterface.LuaFunction (uLua is not served here): a Lua function seen from C#.
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : LuaBase
    {
        internal LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        /// <summary>
        /// Calls the function with args (converted as LuaScriptMgr.Push does) and returns all its
        /// results (an empty array when it returns nothing). A Lua error throws LuaScriptException.
        /// </summary>
        public object[] Call(params object[] args)
        {
            KeraLua.Lua lua = PushSelf();
            int function = lua.GetTop();
            try
            {
                state.translator.PushHandler(lua);
                lua.Insert(function);
                int count = args == null ? 0 : args.Length;
                if (!lua.CheckStack(count + 8))
                    throw new LuaScriptException("stack overflow (too many arguments)");
                for (int i = 0; i < count; i++)
                    state.translator.Push(lua, args[i]);
                return state.translator.CallAndCollect(lua, count, function);
            }
            finally
            {
                if (!state.IsClosed)
                    lua.SetTop(function - 1);
            }
        }
    }
}
