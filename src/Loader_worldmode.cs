/*
 * Loads the player bar and the world activity screen. On finish it registers a new empty
 * GameObject named "uihandler" with the current loader through AddLoads, before the base finish
 * runs.
 */
using UnityEngine;

public class Loader_worldmode : ALoader {
    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/ActivityMode/UIAction_World", true);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

    public static void Done() {
        GameObject go = new GameObject("uihandler");
        ALoader.current.AddLoads(go);
    }

}
