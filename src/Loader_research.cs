/*
 * Loads the player bar and the tank research screen. On finish it refreshes the bar, reactivates
 * the warehouse tank camera when one exists, and calls UICamUseSolid(false) before the base
 * finish.
 */
using UnityEngine;

public class Loader_research : ALoader {
    public override void LoadResources(Parameters p = null) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/TankResearch/TankResearch", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        if (UIWareHouseTankCamera.mainCamera != null)
            UIWareHouseTankCamera.mainCamera.gameObject.SetActive(true);
        SystemLoader.UICamUseSolid(false);
        base.OnFinish(p);
    }

}
