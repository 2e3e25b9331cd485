// Stand-in for uLua's LuaScriptMgr (uLua is not served here; global namespace, as the game's LuaClient
// and TestLua1 name it without `using LuaInterface`): owns the one LuaState, binds the game's wrap
// classes, and carries the static helpers those wrap classes call with the L Lua hands them.
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaType = KeraLua.LuaType;
using LuaInterface;

public class LuaScriptMgr
{
    /// <summary>The running manager: set by the constructor, cleared by Destroy.</summary>
    public static LuaScriptMgr Instance { get; private set; }

    public LuaState lua;

    /// <summary>Names of the scripts loaded by name (DoFile) or recorded by the game's LuaUtils.</summary>
    public HashSet<string> fileList;

    public LuaScriptMgr()
    {
        Instance = this;
        fileList = new HashSet<string>();
        lua = new LuaState();
        lua.onFileLoaded = name => fileList.Add(name);
    }

    /// <summary>
    /// Binds the game's wrap classes, as uLua's generated binder does: every loaded class named
    /// *Wrap with a public static Register(IntPtr) (UIManagerWrap, UIObjectMapWrap) registers its
    /// library in this state.
    /// </summary>
    public void Start()
    {
        lua.CheckOpen();
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (assembly.IsDynamic)
                continue;
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || !type.IsClass || !type.Name.EndsWith("Wrap", StringComparison.Ordinal))
                    continue;
                MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);
                if (register != null && register.ReturnType == typeof(void))
                    register.Invoke(null, new object[] { lua.L });
            }
        }
    }

    /// <summary>Once a frame: frees what C# dropped and gives Lua's collector a step.</summary>
    public void Update()
    {
        if (lua != null)
            lua.Step();
    }

    /// <summary>Closes the Lua state; Instance becomes null (if this is the running manager).</summary>
    public void Destroy()
    {
        if (lua != null)
            lua.Close();
        if (Instance == this)
            Instance = null;
    }

    public object[] DoFile(string fileName)
    {
        return lua.DoFile(fileName);
    }

    /// <summary>The function at a dotted global name ("UIShop.Awake"), or null.</summary>
    public LuaFunction GetLuaFunction(string name)
    {
        return lua.GetFunction(name);
    }

    // ---- statics for the wrap classes (L is the lua_State* Lua passes to a C# function) ----

    /// <summary>
    /// Registers a C# class as the global table libName: the methods in it (those named "__..."
    /// go to the metatable of the class's objects), fields read and written through getter(obj, key)
    /// and setter(obj, key, value), both on the table (static use) and on objects of type t pushed
    /// later. Members not found fall back to baseType's library when that is registered.
    /// </summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        state.translator.RegisterLib(lua, libName, t, regs, fields, baseType);
    }

    public static void Push(IntPtr L, object o)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        state.translator.Push(lua, o);
    }

    public static void Push(IntPtr L, bool b)
    {
        LuaState.LuaOf(L).PushBoolean(b);
    }

    public static void Push(IntPtr L, double d)
    {
        LuaState.LuaOf(L).PushNumber(d);
    }

    public static void Push(IntPtr L, string s)
    {
        Push(L, (object)s);
    }

    /// <summary>Pushes any non-null value as a C# object handle (userdata), strings and numbers included.</summary>
    public static void PushObject(IntPtr L, object o)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        state.translator.PushObject(lua, o);
    }

    /// <summary>The C# object behind the object handle at stackPos; null for nil or any other Lua value.</summary>
    public static object GetLuaObject(IntPtr L, int stackPos)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        return state.translator.GetUserObject(lua, stackPos);
    }

    /// <summary>The value at stackPos as type t (nil gives null); anything else is a Lua error.</summary>
    public static object GetNetObject(IntPtr L, int stackPos, Type type)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        if (lua.IsNoneOrNil(stackPos))
            return null;
        if (!state.translator.CheckType(lua, stackPos, type))
            ArgumentError(L, state, lua, stackPos, type.Name);
        return state.translator.ToObject(lua, stackPos);
    }

    /// <summary>The engine object at stackPos as type t; nil or a destroyed object gives null.</summary>
    public static object GetUnityObject(IntPtr L, int stackPos, Type type)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        if (lua.IsNoneOrNil(stackPos))
            return null;
        object o = state.translator.GetUserObject(lua, stackPos);
        if (o == null || !type.IsInstanceOfType(o))
            ArgumentError(L, state, lua, stackPos, type.Name);
        return o.Equals(null) ? null : o;
    }

    /// <summary>The object a method was called on (obj:Method()); a missing or destroyed one is a Lua error.</summary>
    public static object GetUnityObjectSelf(IntPtr L, int stackPos, string type)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        object o = state.translator.GetUserObject(lua, stackPos);
        if (o == null)
            LuaDLL.luaL_error(L, "expected " + type + " object as self (call the method with ':'), got " + state.translator.TypeNameAt(lua, stackPos));
        if (o.Equals(null))
            LuaDLL.luaL_error(L, "attempt to use a destroyed " + type);
        return o;
    }

    /// <summary>Any value at stackPos as text: strings and numbers as Lua writes them, booleans, objects by ToString; nil gives null.</summary>
    public static string GetLuaString(IntPtr L, int stackPos)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        switch (lua.Type(stackPos))
        {
            case LuaType.None:
            case LuaType.Nil:
                return null;
            case LuaType.String:
            case LuaType.Number:
                return state.translator.ToStringAt(lua, stackPos);
            case LuaType.Boolean:
                return lua.ToBoolean(stackPos) ? "true" : "false";
            case LuaType.UserData:
                object o = state.translator.GetUserObject(lua, stackPos);
                if (o != null)
                    return o.ToString();
                break;
        }
        return lua.TypeName(lua.Type(stackPos));
    }

    /// <summary>A string (or number) at stackPos; nil gives null; anything else is a Lua error.</summary>
    public static string GetString(IntPtr L, int stackPos)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        LuaType type = lua.Type(stackPos);
        if (type == LuaType.Nil || type == LuaType.None)
            return null;
        if (type == LuaType.String || type == LuaType.Number)
            return state.translator.ToStringAt(lua, stackPos);
        ArgumentError(L, state, lua, stackPos, "string");
        return null;
    }

    public static bool GetBoolean(IntPtr L, int stackPos)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        if (lua.Type(stackPos) != LuaType.Boolean)
            ArgumentError(L, state, lua, stackPos, "boolean");
        return lua.ToBoolean(stackPos);
    }

    /// <summary>A number (or numeric string) at stackPos; anything else is a Lua error.</summary>
    public static double GetNumber(IntPtr L, int stackPos)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        if (!lua.IsNumber(stackPos))
            ArgumentError(L, state, lua, stackPos, "number");
        return lua.ToNumber(stackPos);
    }

    /// <summary>A Lua error unless exactly count values were passed.</summary>
    public static void CheckArgsCount(IntPtr L, int count)
    {
        int top = LuaState.LuaOf(L).GetTop();
        if (top != count)
            LuaDLL.luaL_error(L, "no overload for method takes '" + top + "' arguments (expected " + count + ")");
    }

    /// <summary>Whether the values from stack position begin on fit types (nil fits any reference type).</summary>
    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        KeraLua.Lua lua;
        LuaState state = LuaState.StateOf(L, out lua);
        for (int i = 0; i < types.Length; i++)
        {
            if (!state.translator.CheckType(lua, begin + i, types[i]))
                return false;
        }
        return true;
    }

    private static void ArgumentError(IntPtr L, LuaState state, KeraLua.Lua lua, int stackPos, string expected)
    {
        LuaDLL.luaL_error(L, "bad argument #" + stackPos + " (" + expected + " expected, got " + state.translator.TypeNameAt(lua, stackPos) + ")");
    }
}
