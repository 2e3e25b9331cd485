/*
 * Loads the player bar and the tank equipment screen. On finish it reactivates the warehouse tank
 * camera when present, calls UICamUseSolid(false) and refreshes the bar before the base finish.
 */
using UnityEngine;

public class Loader_tank_upgrade : ALoader {
    //强化加载器
    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/TankEquip/TankEquip", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        if (UIWareHouseTankCamera.mainCamera != null)
            UIWareHouseTankCamera.mainCamera.gameObject.SetActive(true);
        SystemLoader.UICamUseSolid(false);
        UIPlayerBasicProp.Refresh();
        base.OnFinish(p);
    }

}
