/*
 * Loads the player bar and the coating screen. On finish it reactivates the warehouse tank camera
 * and enables its component when the camera exists, calls UICamUseSolid(false), refreshes the bar,
 * and then runs the base finish.
 */
using UnityEngine;

public class Loader_tank_coating : ALoader {
    //喷涂房加载器?
    public override void LoadResources(Parameters p = null) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Coating/UICoating", true);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        if (UIWareHouseTankCamera.mainCamera != null) {
            UIWareHouseTankCamera.mainCamera.gameObject.SetActive(true);
            UIWareHouseTankCamera.instance.enabled = true;
        }
        SystemLoader.UICamUseSolid(false);
        UIPlayerBasicProp.Refresh();
        base.OnFinish(p);
    }

}
