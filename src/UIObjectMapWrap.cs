/*
 * Exposes the UIObjectMap MonoBehaviour to Lua as the "UIObjectMap" library. It offers one lookup
 * method, a constructor that only raises an error, a type accessor and Unity-aware equality, using
 * the same callback pattern as the UIManager wrapper.
 */
using System;
using LuaInterface;

public class UIObjectMapWrap
{
	static Type classType = typeof(UIObjectMap);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Get", Get),
			new LuaMethod("New", _CreateUIObjectMap),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// No fields are exposed, so an empty array is registered.
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UIObjectMap", typeof(UIObjectMap), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIObjectMap(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UIObjectMap class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Takes receiver and name, e.g. map:Get(name), and pushes the GameObject that UIObjectMap.Get
	/// returns for that name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIObjectMap obj = (UIObjectMap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIObjectMap");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject o = obj.Get(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Non-Unity operands become null before Unity's == compares them, so two such values compare
	/// as true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
