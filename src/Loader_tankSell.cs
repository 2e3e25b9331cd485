/*
 * Queues the player bar and the tank selling window for async load, then refreshes the bar once
 * loading completes.
 */
using UnityEngine;

public class Loader_tankSell : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/SellTank/UISellTank", false);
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
