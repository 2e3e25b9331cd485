/*
 * Calls the Lua function OnHandle at a fixed interval read from the script's config table.
 * Initilize runs the script before it looks up the function and config. Update then calls OnHandle
 * whenever real time passes the last call plus the interval.
 */
using UnityEngine;
using LuaInterface;

public class LuaEventTimer : LuaComponent
{
    LuaFunction m_funcHandle;

    float m_timeDelta;

    float m_timeLast;


    protected override void Initilize()
    {
        base.Initilize();

        m_funcHandle = lua.GetFunction("OnHandle");

        var config = (LuaTable)lua["config"];

        Util.Log(config["timeDelta"]);
        foreach (string key in config.Keys)
        {
            Util.Log(key);
        }

        // timeDelta must be whole seconds. Convert.ToInt32 throws on text such as "2.5".
        m_timeDelta = System.Convert.ToInt32(config["timeDelta"].ToString());
    }

    // Update is called once per frame
    void Update()
    {
        // m_timeLast starts at 0, so with an interval of 2 the first call happens once
        // realtimeSinceStartup exceeds 2.
        if (Time.realtimeSinceStartup > m_timeLast + m_timeDelta)
        {
            m_timeLast = Time.realtimeSinceStartup;

            m_funcHandle.Call();
        }
    }
}
