// Stand-in for uLua's LuaInterface.LuaBase (uLua is not served here): a C# reference to a Lua value
// (table or function) held in the Lua registry until Release/Dispose, or until the C# object is
// collected (the slot is then freed on the state's next call).
using System;
using KeraLua;

namespace LuaInterface
{
    public abstract class LuaBase : IDisposable
    {
        internal int reference;
        internal LuaState state;

        internal LuaBase(int reference, LuaState state)
        {
            this.reference = reference;
            this.state = state;
        }

        ~LuaBase()
        {
            if (reference != 0 && state != null)
                state.QueueUnref(reference);
        }

        /// <summary>Lets Lua collect the value; this object is unusable afterwards. Safe to call twice, or after the state closed.</summary>
        public void Release()
        {
            if (reference != 0 && state != null && !state.IsClosed)
                state.lua.Unref(LuaRegistry.Index, reference);
            reference = 0;
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Release();
        }

        /// <summary>Pushes the value onto lua (of the same state); false when released or foreign.</summary>
        internal bool Push(KeraLua.Lua lua, LuaState target)
        {
            if (reference == 0 || state != target || state.IsClosed)
                return false;
            lua.RawGetInteger(LuaRegistry.Index, reference);
            return true;
        }

        /// <summary>Pushes the value onto the state's main stack, or throws.</summary>
        internal KeraLua.Lua PushSelf()
        {
            if (state == null)
                throw new ObjectDisposedException(GetType().Name);
            state.CheckOpen();
            if (reference == 0)
                throw new ObjectDisposedException(GetType().Name, "released");
            state.DrainUnrefs();
            KeraLua.Lua lua = state.lua;
            lua.RawGetInteger(LuaRegistry.Index, reference);
            return lua;
        }
    }
}
