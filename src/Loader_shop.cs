/*
 * Loads the player bar and the shop window. A reload skips loading and runs the finish step again,
 * which refreshes the bar and calls the base finish.
 */
using UnityEngine;

public class Loader_shop : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Shop/UIShop", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

    public override void ReLoad(Parameters p) {
        OnFinish(p);
    }

    public static void Done() {
        UIPlayerBasicProp.Refresh();
    }

}
