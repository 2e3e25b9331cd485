/*
 * Exposes the UIManager MonoBehaviour to Lua as the "UIManager" library. Register hands
 * RegisterLib a table of method callbacks and a table of getter/setter pairs. Each callback takes
 * the Lua state and reads its arguments from fixed stack slots. It then calls into UIManager,
 * pushes any result and returns how many values it pushed. Static fields (b, esc, time, Instance)
 * are read and written without a receiver, while instance members first recover the UIManager from
 * slot 1. Register must run against a state before Lua code can reach any of these callbacks.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class UIManagerWrap
{
	/// <summary>
	/// Cached Type that GetClassType hands back to Lua.
	/// </summary>
	static Type classType = typeof(UIManager);

	public static void Register(IntPtr L)
	{
		// Lua-visible names mapped to callbacks. "New" is bound to a callback that only raises an
		// error, and "__eq" is the Lua metamethod name for the == operator.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Initialize", Initialize),
			new LuaMethod("PushUI", PushUI),
			new LuaMethod("PopUI", PopUI),
			new LuaMethod("GetUIRoot", GetUIRoot),
			new LuaMethod("GetUICamera", GetUICamera),
			new LuaMethod("CreateUI", CreateUI),
			new LuaMethod("Clear", Clear),
			new LuaMethod("New", _CreateUIManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter with a setter. Instance gets null as its setter, so it has no
		// write path from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("b", get_b, set_b),
			new LuaField("esc", get_esc, set_esc),
			new LuaField("time", get_time, set_time),
			new LuaField("uibundles", get_uibundles, set_uibundles),
			new LuaField("currentUI", get_currentUI, set_currentUI),
			new LuaField("currentParam", get_currentParam, set_currentParam),
			new LuaField("currentUIPath", get_currentUIPath, set_currentUIPath),
			new LuaField("currentUIInterface", get_currentUIInterface, set_currentUIInterface),
			new LuaField("Instance", get_Instance, null),
		};

		// MonoBehaviour is passed as the base type of the registered library.
		LuaScriptMgr.RegisterLib(L, "UIManager", typeof(UIManager), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UIManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Static getters push the class-level value directly and never read the receiver slot. Each
	/// returns 1 because exactly one value is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_b(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIManager.b);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_esc(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIManager.esc);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_time(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIManager.time);
		return 1;
	}

	/// <summary>
	/// Instance getters read the receiver from slot 1 and push one of its fields. The same shape
	/// repeats for every instance field below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uibundles(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		// A null receiver is reported according to the Lua type in slot 1. A table gets the
		// unknown-member message, and any other value, nil included, gets the nil-index message.
		// luaL_error raises a Lua error.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name uibundles");
			else
				LuaDLL.luaL_error(L, "attempt to index uibundles on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.uibundles);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentUI(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentUI");
			else
				LuaDLL.luaL_error(L, "attempt to index currentUI on a nil value");
		}

		LuaScriptMgr.Push(L, obj.currentUI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentParam(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentParam");
			else
				LuaDLL.luaL_error(L, "attempt to index currentParam on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.currentParam);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentUIPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentUIPath");
			else
				LuaDLL.luaL_error(L, "attempt to index currentUIPath on a nil value");
		}

		LuaScriptMgr.Push(L, obj.currentUIPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentUIInterface(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentUIInterface");
			else
				LuaDLL.luaL_error(L, "attempt to index currentUIInterface on a nil value");
		}

		LuaScriptMgr.Push(L, obj.currentUIInterface);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIManager.Instance);
		return 1;
	}

	/// <summary>
	/// Setters read the new value from slot 3 and return 0 because they push nothing. Static
	/// setters never look at slots 1 or 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_b(IntPtr L)
	{
		UIManager.b = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_esc(IntPtr L)
	{
		UIManager.esc = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_time(IntPtr L)
	{
		// GetNumber yields a double that is narrowed to float, so a Lua value of 0.1 is stored as
		// the nearest float rather than exactly.
		UIManager.time = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uibundles(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name uibundles");
			else
				LuaDLL.luaL_error(L, "attempt to index uibundles on a nil value");
		}

		// GetNetObject is given Stack<UIManager.UIBundle> as the target type, and the result is
		// cast to that type.
		obj.uibundles = (System.Collections.Generic.Stack<UIManager.UIBundle>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Stack<UIManager.UIBundle>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentUI(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentUI");
			else
				LuaDLL.luaL_error(L, "attempt to index currentUI on a nil value");
		}

		// currentUI and currentUIInterface are fetched with GetUnityObject, while currentParam and
		// uibundles go through GetNetObject.
		obj.currentUI = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentParam(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentParam");
			else
				LuaDLL.luaL_error(L, "attempt to index currentParam on a nil value");
		}

		obj.currentParam = (Parameters)LuaScriptMgr.GetNetObject(L, 3, typeof(Parameters));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentUIPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentUIPath");
			else
				LuaDLL.luaL_error(L, "attempt to index currentUIPath on a nil value");
		}

		obj.currentUIPath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentUIInterface(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIManager obj = (UIManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name currentUIInterface");
			else
				LuaDLL.luaL_error(L, "attempt to index currentUIInterface on a nil value");
		}

		obj.currentUIInterface = (UIController)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIController));
		return 0;
	}

	/// <summary>
	/// Slot 1 is the receiver, so a count of 1 means a colon call with no other arguments, e.g.
	/// mgr:Initialize().
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
		obj.Initialize();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PushUI(IntPtr L)
	{
		// The count includes the receiver, so mgr:PushUI(go) gives 2 and mgr:PushUI(path, params)
		// gives 3.
		int count = LuaDLL.lua_gettop(L);

		// The GameObject overload is tried before the string one. CheckTypes matches slot 1
		// against UIManager and slot 2 against the second listed type.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UIManager), typeof(UnityEngine.GameObject)))
		{
			UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 2);
			UnityEngine.GameObject o = obj.PushUI(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UIManager), typeof(string)))
		{
			UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.GameObject o = obj.PushUI(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3)
		{
			UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			Parameters arg1 = (Parameters)LuaScriptMgr.GetNetObject(L, 3, typeof(Parameters));
			obj.PushUI(arg0, arg1);
			return 0;
		}
		else
		{
			// Reached for any other count, or for two arguments whose second matches neither
			// GameObject nor string.
			LuaDLL.luaL_error(L, "invalid arguments to method: UIManager.PushUI");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PopUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
		obj.PopUI();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUIRoot(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
		UIRoot o = obj.GetUIRoot();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUICamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
		UICamera o = obj.GetUICamera();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Expects receiver, string and boolean, as in mgr:CreateUI(path, flag), and pushes the
	/// GameObject that CreateUI returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		UnityEngine.GameObject o = obj.CreateUI(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIManager obj = (UIManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIManager");
		obj.Clear();
		return 0;
	}

	/// <summary>
	/// Both operands are converted with 'as', so anything that is not a UnityEngine.Object becomes
	/// null. Unity's overloaded == then compares them, which also treats a destroyed object as
	/// equal to null. Two non-Unity values therefore compare as true.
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
