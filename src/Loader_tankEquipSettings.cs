/*
 * Queues the player bar and the tank equipment settings window for async load, then refreshes the
 * bar before the base finish step.
 */
using UnityEngine;

public class Loader_tankEquipSettings : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/TankEquipSettings/UITankEquipSettings", false);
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
