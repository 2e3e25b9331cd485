// Stand-in for uLua's LuaInterface.LuaMethod and LuaField (uLua is not served here): the entries a
// wrap class hands to LuaScriptMgr.RegisterLib.
namespace LuaInterface
{
    public class LuaMethod
    {
        internal string name;
        internal LuaCSFunction func;

        public LuaMethod(string name, LuaCSFunction func)
        {
            this.name = name;
            this.func = func;
        }
    }

    /// <summary>A field or property: getter called with (object, key), setter with (object, key, value); either may be null.</summary>
    public class LuaField
    {
        internal string name;
        internal LuaCSFunction getter;
        internal LuaCSFunction setter;

        public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
        {
            this.name = name;
            this.getter = getter;
            this.setter = setter;
        }
    }
}
