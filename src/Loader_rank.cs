/*
 * Queues the player bar and the rank window for async load. When loading finishes, it refreshes
 * the player bar before the base finish step.
 */
using UnityEngine;

public class Loader_rank : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Rank/UIRankWin", false);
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
