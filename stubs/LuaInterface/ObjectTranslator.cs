// Stand-in for uLua's LuaInterface.ObjectTranslator (uLua is not served here): moves values between
// C# and the KeraLua state. C# objects become userdata holding a handle (an int) into a table kept
// here; the same object pushed again gives the same userdata while Lua still holds it, and the handle
// is freed by the userdata's __gc. C# functions given to Lua are kept alive here and called through
// a trampoline that turns any C# exception (luaL_error included) into a Lua error, so no Lua error
// ever jumps across C# frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// Bootstrap has to run before any call that reads the private table: it runs the embedded Lua
    /// chunk, which fills a table held by a registry reference with a traceback handler, a plain
    /// get, the wrap trampoline, a weak-valued cache of userdata by handle, and a class builder. A
    /// wrapped C# function reports a failure by returning the table's mark value followed by the
    /// message, and the Lua wrapper turns that pair into an error raised at its caller's level.
    /// RegisterLib hands a type's methods, getters and setters to the class builder, whose
    /// metatable looks a key up in the library table, then in the getters, then through the
    /// registered base type. PushObject gives an object the metatable of the nearest registered
    /// type on its base-type chain, or the plain object metatable when none is registered. Clear
    /// sets closing, so any later __gc call leaves the handle tables untouched.
    /// </summary>
    internal class ObjectTranslator
    {
        private const string Bootstrap_Lua = @"
local reg, gc, tostr, eq = ...
local error, rawequal, rawget, rawset, setmetatable, pairs, tostring, type =
      error, rawequal, rawget, rawset, setmetatable, pairs, tostring, type
local pack, unpack, traceback, G = table.pack, table.unpack, debug.traceback, _G
local mark = {}
reg.mark = mark
reg.types = {}
reg.libs = {}
reg.cache = setmetatable({}, { __mode = 'v' })
reg.object = { __ulua = true, __name = 'object', __gc = gc, __tostring = tostr, __eq = eq }

function reg.handler(m)
  if type(m) ~= 'string' then m = tostring(m) end
  return traceback(m, 2)
end

function reg.get(t, k) return t[k] end

function reg.wrap(cf)
  return function(...)
    local r = pack(cf(...))
    if r.n > 0 and rawequal(r[1], mark) then error(r[2], 2) end
    return unpack(r, 1, r.n)
  end
end

function reg.class(libName, typeName, baseName, lib, getters, setters, meta)
  local types, libs = reg.types, reg.libs
  local mt = { __ulua = true, __name = typeName, __gc = gc, __tostring = tostr, __eq = eq }
  for k, v in pairs(meta) do mt[k] = v end
  mt.__index = function(self, k)
    local m = rawget(lib, k)
    if m ~= nil then return m end
    local g = getters[k]
    if g ~= nil then return g(self, k) end
    local base = baseName and types[baseName]
    if base ~= nil then return base.__index(self, k) end
    return nil
  end
  mt.__newindex = function(self, k, v)
    local s = setters[k]
    if s ~= nil then return s(self, k, v) end
    local base = baseName and types[baseName]
    if base ~= nil then return base.__newindex(self, k, v) end
    error('field or property ' .. tostring(k) .. ' does not exist in ' .. typeName, 2)
  end
  setmetatable(lib, {
    __index = function(t, k)
      local g = getters[k]
      if g ~= nil then return g(t, k) end
      local base = baseName and libs[baseName]
      if base ~= nil then return base[k] end
      return nil
    end,
    __newindex = function(t, k, v)
      local s = setters[k]
      if s ~= nil then return s(t, k, v) end
      rawset(t, k, v)
    end,
  })
  types[typeName] = mt
  libs[typeName] = lib
  G[libName] = lib
end
";

        private readonly LuaState state;
        private readonly KeraLua.Lua mainLua;
        private readonly IntPtr mainHandle;
        private readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        private readonly Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private readonly HashSet<string> registeredTypes = new HashSet<string>();
        private readonly List<object> keepAlive = new List<object>();
        private int nextHandle;
        private int regRef;
        private bool closing;

        public ObjectTranslator(LuaState state)
        {
            this.state = state;
            mainLua = state.lua;
            mainHandle = state.lua.Handle;
        }

        // ---- setup ----

        public void Bootstrap()
        {
            KeraLua.Lua lua = mainLua;
            lua.NewTable();
            regRef = lua.Ref(LuaRegistry.Index);
            KeraLua.LuaFunction gc = Gc;
            KeraLua.LuaFunction tostr = ToStringMeta;
            KeraLua.LuaFunction eq = EqMeta;
            keepAlive.Add(gc);
            keepAlive.Add(tostr);
            keepAlive.Add(eq);
            int top = lua.GetTop();
            if (lua.LoadString(Bootstrap_Lua, "LuaInterface") != LuaStatus.OK)
                throw new LuaScriptException(ErrorText(lua, -1));
            PushReg(lua);
            lua.PushCFunction(gc);
            lua.PushCFunction(tostr);
            lua.PushCFunction(eq);
            if (lua.PCall(4, 0, 0) != LuaStatus.OK)
            {
                string message = ErrorText(lua, -1);
                lua.SetTop(top);
                throw new LuaScriptException(message);
            }
            lua.SetTop(top);
        }

        public void Clear()
        {
            closing = true;
            objects.Clear();
            handles.Clear();
        }

        // ---- calls ----

        public void PushReg(KeraLua.Lua lua)
        {
            lua.RawGetInteger(LuaRegistry.Index, regRef);
        }

        public void PushRegField(KeraLua.Lua lua, string name)
        {
            PushReg(lua);
            PushString(lua, name);
            lua.RawGet(-2);
            lua.Remove(-2);
        }

        public void PushHandler(KeraLua.Lua lua)
        {
            PushRegField(lua, "handler");
        }

        /// <summary>
        /// Calls the function below nargs arguments on the stack (the traceback handler at handlerIndex
        /// below it) and returns its results converted; throws LuaScriptException on a Lua error.
        /// </summary>
        public object[] CallAndCollect(KeraLua.Lua lua, int nargs, int handlerIndex)
        {
            LuaStatus status = lua.PCall(nargs, -1, handlerIndex);
            if (status != LuaStatus.OK)
                throw new LuaScriptException(ErrorText(lua, -1));
            int top = lua.GetTop();
            object[] results = new object[top - handlerIndex];
            for (int i = handlerIndex + 1; i <= top; i++)
                results[i - handlerIndex - 1] = ToObject(lua, i);
            return results;
        }

        /// <summary>Pushes t[key] for the value at index, metamethods included, without letting a Lua error escape.</summary>
        public void GetFieldProtected(KeraLua.Lua lua, int index, string key)
        {
            index = lua.AbsIndex(index);
            PushRegField(lua, "get");
            lua.PushCopy(index);
            PushString(lua, key);
            CallGet(lua);
        }

        public void GetIndexProtected(KeraLua.Lua lua, int index, long key)
        {
            index = lua.AbsIndex(index);
            PushRegField(lua, "get");
            lua.PushCopy(index);
            lua.PushInteger(key);
            CallGet(lua);
        }

        private void CallGet(KeraLua.Lua lua)
        {
            if (lua.PCall(2, 1, 0) != LuaStatus.OK)
            {
                string message = ErrorText(lua, -1);
                lua.Pop(1);
                throw new LuaScriptException(message);
            }
        }

        public string ErrorText(KeraLua.Lua lua, int index)
        {
            if (lua.Type(index) == LuaType.String || lua.Type(index) == LuaType.Number)
                return ToStringAt(lua, index);
            return "(error object is a " + lua.TypeName(lua.Type(index)) + " value)";
        }

        // ---- C# functions for Lua ----

        /// <summary>Pushes a Lua function that calls func; its exceptions become Lua errors at the caller.</summary>
        public void PushFunction(KeraLua.Lua lua, LuaCSFunction func)
        {
            KeraLua.LuaFunction native = L => Invoke(func, L);
            keepAlive.Add(func);
            keepAlive.Add(native);
            PushWrapped(lua, native);
        }

        private void PushWrapped(KeraLua.Lua lua, KeraLua.LuaFunction native)
        {
            PushRegField(lua, "wrap");
            lua.PushCFunction(native);
            if (lua.PCall(1, 1, 0) != LuaStatus.OK)
            {
                string message = ErrorText(lua, -1);
                lua.Pop(1);
                throw new LuaScriptException(message);
            }
        }

        private int Invoke(LuaCSFunction func, IntPtr L)
        {
            try
            {
                return func(L);
            }
            catch (Exception e)
            {
                return RaiseInLua(L, e);
            }
        }

        private int RaiseInLua(IntPtr L, Exception e)
        {
            string message = e is LuaScriptException ? e.Message : e.GetType().FullName + ": " + e.Message;
            try
            {
                KeraLua.Lua lua = LuaAt(L);
                lua.SetTop(0);
                PushRegField(lua, "mark");
                PushString(lua, message);
                return 2;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private KeraLua.Lua LuaAt(IntPtr L)
        {
            return L == mainHandle ? mainLua : KeraLua.Lua.FromIntPtr(L);
        }

        private int Gc(IntPtr L)
        {
            if (closing)
                return 0;
            try
            {
                KeraLua.Lua lua = LuaAt(L);
                int handle = Marshal.ReadInt32(lua.ToUserData(1));
                object o;
                if (objects.TryGetValue(handle, out o))
                {
                    objects.Remove(handle);
                    int current;
                    if (handles.TryGetValue(o, out current) && current == handle)
                        handles.Remove(o);
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        // __tostring and __eq of object handles; they never throw (no Lua error from them).
        private int ToStringMeta(IntPtr L)
        {
            KeraLua.Lua lua = LuaAt(L);
            string text;
            try
            {
                object o = GetUserObject(lua, 1);
                text = o == null ? "null" : o.ToString() ?? string.Empty;
            }
            catch (Exception e)
            {
                text = e.GetType().FullName;
            }
            PushString(lua, text);
            return 1;
        }

        private int EqMeta(IntPtr L)
        {
            KeraLua.Lua lua = LuaAt(L);
            bool equal;
            try
            {
                object a = GetUserObject(lua, 1);
                object b = GetUserObject(lua, 2);
                equal = a == null ? b == null : a.Equals(b);
            }
            catch (Exception)
            {
                equal = false;
            }
            lua.PushBoolean(equal);
            return 1;
        }

        // ---- RegisterLib ----

        public void RegisterLib(KeraLua.Lua lua, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
        {
            int top = lua.GetTop();
            try
            {
                PushRegField(lua, "class");
                PushString(lua, libName);
                PushString(lua, TypeKey(t));
                if (baseType != null)
                    PushString(lua, TypeKey(baseType));
                else
                    lua.PushNil();
                lua.NewTable(); // lib
                int lib = lua.GetTop();
                lua.NewTable(); // getters
                int getters = lua.GetTop();
                lua.NewTable(); // setters
                int setters = lua.GetTop();
                lua.NewTable(); // meta
                int meta = lua.GetTop();
                if (regs != null)
                {
                    foreach (LuaMethod method in regs)
                    {
                        PushString(lua, method.name);
                        PushFunction(lua, method.func);
                        lua.RawSet(method.name.StartsWith("__", StringComparison.Ordinal) ? meta : lib);
                    }
                }
                if (fields != null)
                {
                    foreach (LuaField field in fields)
                    {
                        if (field.getter != null)
                        {
                            PushString(lua, field.name);
                            PushFunction(lua, field.getter);
                            lua.RawSet(getters);
                        }
                        if (field.setter != null)
                        {
                            PushString(lua, field.name);
                            PushFunction(lua, field.setter);
                            lua.RawSet(setters);
                        }
                    }
                }
                if (lua.PCall(7, 0, 0) != LuaStatus.OK)
                    throw new LuaScriptException(ErrorText(lua, -1));
                registeredTypes.Add(TypeKey(t));
            }
            finally
            {
                lua.SetTop(top);
            }
        }

        private static string TypeKey(Type t)
        {
            return t.FullName ?? t.Name;
        }

        // ---- C# to Lua ----

        public void PushString(KeraLua.Lua lua, string s)
        {
            lua.PushBuffer(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>As uLua's Push: null (or a destroyed engine object) is nil, bools, numbers and strings
        /// are Lua values, LuaTable/LuaFunction are themselves, anything else is an object handle.</summary>
        public void Push(KeraLua.Lua lua, object o)
        {
            if (IsNull(o))
            {
                lua.PushNil();
                return;
            }
            switch (o)
            {
                case bool b:
                    lua.PushBoolean(b);
                    return;
                case string s:
                    PushString(lua, s);
                    return;
                case sbyte or byte or short or ushort or int or uint or long:
                    lua.PushInteger(Convert.ToInt64(o, CultureInfo.InvariantCulture));
                    return;
                case ulong or float or double or decimal:
                    lua.PushNumber(Convert.ToDouble(o, CultureInfo.InvariantCulture));
                    return;
                case LuaBase luaBase:
                    if (luaBase.Push(lua, state))
                        return;
                    lua.PushNil();
                    return;
            }
            PushObject(lua, o);
        }

        /// <summary>Any non-null value as an object handle (userdata).</summary>
        public void PushObject(KeraLua.Lua lua, object o)
        {
            if (IsNull(o))
            {
                lua.PushNil();
                return;
            }
            int handle;
            if (handles.TryGetValue(o, out handle))
            {
                PushRegField(lua, "cache");
                lua.RawGetInteger(-1, handle);
                lua.Remove(-2);
                if (lua.Type(-1) == LuaType.UserData)
                    return;
                lua.Pop(1);
            }
            handle = ++nextHandle;
            objects[handle] = o;
            handles[o] = handle;
            IntPtr block = lua.NewUserData(sizeof(int));
            Marshal.WriteInt32(block, handle);
            PushMetatableFor(lua, o.GetType());
            lua.SetMetaTable(-2);
            PushRegField(lua, "cache");
            lua.PushCopy(-2);
            lua.RawSetInteger(-2, handle);
            lua.Pop(1);
        }

        private void PushMetatableFor(KeraLua.Lua lua, Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                string key = TypeKey(t);
                if (registeredTypes.Contains(key))
                {
                    PushRegField(lua, "types");
                    PushString(lua, key);
                    lua.RawGet(-2);
                    lua.Remove(-2);
                    if (lua.Type(-1) == LuaType.Table)
                        return;
                    lua.Pop(1);
                }
            }
            PushRegField(lua, "object");
        }

        /// <summary>Unity's destroyed objects answer Equals(null) with true; they cross as nil.</summary>
        private static bool IsNull(object o)
        {
            return o == null || (!(o is ValueType) && o.Equals(null));
        }

        // ---- Lua to C# ----

        /// <summary>nil: null; boolean: bool; number: double; string; table: LuaTable; function: LuaFunction; object handle: the object.</summary>
        public object ToObject(KeraLua.Lua lua, int index)
        {
            switch (lua.Type(index))
            {
                case LuaType.Boolean:
                    return lua.ToBoolean(index);
                case LuaType.Number:
                    return lua.ToNumber(index);
                case LuaType.String:
                    return Encoding.UTF8.GetString(lua.ToBuffer(index, false));
                case LuaType.Table:
                    return new LuaTable(MakeRef(lua, index), state);
                case LuaType.Function:
                    return new LuaFunction(MakeRef(lua, index), state);
                case LuaType.UserData:
                    return GetUserObject(lua, index);
                default:
                    return null;
            }
        }

        private static int MakeRef(KeraLua.Lua lua, int index)
        {
            lua.PushCopy(index);
            return lua.Ref(LuaRegistry.Index);
        }

        /// <summary>The object behind an object handle at index; null for anything else.</summary>
        public object GetUserObject(KeraLua.Lua lua, int index)
        {
            int handle;
            if (!TryGetHandle(lua, index, out handle))
                return null;
            object o;
            objects.TryGetValue(handle, out o);
            return o;
        }

        private bool TryGetHandle(KeraLua.Lua lua, int index, out int handle)
        {
            handle = 0;
            if (lua.Type(index) != LuaType.UserData)
                return false;
            index = lua.AbsIndex(index);
            if (!lua.GetMetaTable(index))
                return false;
            PushString(lua, "__ulua");
            lua.RawGet(-2);
            bool ours = lua.ToBoolean(-1);
            lua.Pop(2);
            if (!ours)
                return false;
            handle = Marshal.ReadInt32(lua.ToUserData(index));
            return true;
        }

        /// <summary>A string or number at index as Lua writes it (5, 0.5, 5.0 for a float five).</summary>
        public string ToStringAt(KeraLua.Lua lua, int index)
        {
            lua.PushCopy(index);
            byte[] bytes = lua.ToBuffer(-1, false);
            lua.Pop(1);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public string TypeNameAt(KeraLua.Lua lua, int index)
        {
            object o = GetUserObject(lua, index);
            if (o != null)
                return o.GetType().FullName;
            return lua.TypeName(lua.Type(index));
        }

        /// <summary>Whether the value at index can be passed where type t is expected (nil for reference types).</summary>
        public bool CheckType(KeraLua.Lua lua, int index, Type t)
        {
            switch (lua.Type(index))
            {
                case LuaType.None:
                    return false;
                case LuaType.Nil:
                    return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
                case LuaType.Boolean:
                    return t == typeof(bool) || t == typeof(object);
                case LuaType.Number:
                    return t == typeof(object) || (t.IsPrimitive && t != typeof(bool) && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr)) || t == typeof(decimal) || t.IsEnum;
                case LuaType.String:
                    return t == typeof(string) || t == typeof(object);
                case LuaType.Table:
                    return t == typeof(LuaTable) || t == typeof(object);
                case LuaType.Function:
                    return t == typeof(LuaFunction) || t == typeof(object);
                case LuaType.UserData:
                    object o = GetUserObject(lua, index);
                    return o != null && t.IsInstanceOfType(o);
                default:
                    return false;
            }
        }
    }
}
