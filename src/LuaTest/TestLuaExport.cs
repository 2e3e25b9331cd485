/*
 * Holds an empty constructor, an empty static method and an instance method that writes a log line
 * through Util.Log.
 */
using LuaInterface;

using UnityEngine;
namespace LuaTest
{
    public class TestLuaExport
    {
        public TestLuaExport()
        {
        }

        public static void Test()
        {
        }

        public void Test1()
        {
            Util.Log("kk");
        }
    }
}
