/*
 * Queues the player bar and the battle settings window for async load, then refreshes the player
 * bar once loading finishes.
 */
using UnityEngine;

public class Loader_settings : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Battle/UIBattleSetting", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

    public static void Done() {
        UIPlayerBasicProp.Refresh();
    }

}
