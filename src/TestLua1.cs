 /*
  * In Awake, adds a HotFix.LuaBehaviour to this object, names the script it should run, and calls
  * its _Awake with an array holding only this object.
  */
 using UnityEngine;

public class TestLua1 : MonoBehaviour
{
    LuaScriptMgr luaMgr;

    delegate void DelegateFunc();

    DelegateFunc func;

    // Use this for initialization
    void Awake()
    {
        GameObject luaBehavior = new GameObject("luaBehavior");
        HotFix.LuaBehaviour behavior = base.gameObject.AddComponent<HotFix.LuaBehaviour>();
        behavior.script = "Hotfix.UIDrama";

        behavior._Awake(new GameObject[] { base.gameObject});
    }
}
