// Stand-in for uLua's LuaInterface.LuaTable (uLua is not served here): a Lua table seen from C#.
// Values come back converted as LuaState does (numbers as double, tables as LuaTable ...).
using System.Collections;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public class LuaTable : LuaBase
    {
        internal LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }

        /// <summary>Length of the array part (Lua's raw #t): the last index of a 1-based list.</summary>
        public int Count
        {
            get
            {
                KeraLua.Lua lua = PushSelf();
                int count = (int)lua.RawLen(-1);
                lua.Pop(1);
                return count;
            }
        }

        public object this[string field]
        {
            get
            {
                KeraLua.Lua lua = PushSelf();
                int top = lua.GetTop();
                try
                {
                    state.translator.GetFieldProtected(lua, top, field);
                    return state.translator.ToObject(lua, -1);
                }
                finally
                {
                    lua.SetTop(top - 1);
                }
            }
        }

        public object this[int index]
        {
            get
            {
                KeraLua.Lua lua = PushSelf();
                int top = lua.GetTop();
                try
                {
                    state.translator.GetIndexProtected(lua, top, index);
                    return state.translator.ToObject(lua, -1);
                }
                finally
                {
                    lua.SetTop(top - 1);
                }
            }
        }

        /// <summary>Every key (numbers as double, strings ...), in Lua's traversal order.</summary>
        public ICollection Keys
        {
            get
            {
                KeraLua.Lua lua = PushSelf();
                int table = lua.GetTop();
                List<object> keys = new List<object>();
                try
                {
                    lua.PushNil();
                    while (lua.Next(table))
                    {
                        lua.Pop(1);
                        keys.Add(state.translator.ToObject(lua, -1));
                    }
                }
                finally
                {
                    lua.SetTop(table - 1);
                }
                return keys;
            }
        }
    }
}
