/*
 * Hosts the LuaScriptMgr singleton on a lazily created GameObject that persists across scene
 * loads, forwards each frame's Update to the manager, and destroys the manager when the host is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LuaClient : MonoBehaviour {
    private static LuaClient instance;

    public LuaClient()
    {

    }

    public static LuaClient Instance
    {
        get
        {
            // Only the first access, or one after the host is destroyed, builds the host; later
            // calls return the cached component.
            if (instance == null)
            {
                var go = new GameObject("LuaClient");
                instance = go.AddComponent<LuaClient>();
                var always = go.AddComponent<PreLoaded>();
                always.always = true;
                DontDestroyOnLoad(go);
                // Any existing manager is destroyed before a new one is constructed and started.
                if (LuaScriptMgr.Instance != null)
                {
                    LuaScriptMgr.Instance.Destroy();
                }
                new LuaScriptMgr();
                LuaScriptMgr.Instance.Start();
            }
            return instance;
        }
    }

    /// <summary>
    /// LuaScriptMgr.
    /// </summary>
    public LuaScriptMgr LuaScriptManager
    {
        get { return LuaScriptMgr.Instance; }
    }

    public void Init() {
        Util.Log("Lua Model Init OK!");
    }

    void Awake() {
        
    }

    // Update is called once per frame
    void Update () {
        
        if (LuaScriptMgr.Instance != null) {
            LuaScriptMgr.Instance.Update();
        }
    }

    void LateUpdate() {
    }

    void FixedUpdate() {
    }

    void OnDestroy() {
        // The instance is cleared only when a manager exists, so only then does the next Instance
        // access rebuild everything.
        if (LuaScriptMgr.Instance != null) {
            LuaScriptMgr.Instance.Destroy();
            instance = null;
        }
        
    }
}
