using UnityEngine;

/// <summary>
/// Loader for the tank decoration screen (scenario tankDecoration). Like the coating screen, it
/// shows the garage's 3D tank behind its window.
/// </summary>
public class Loader_decoration : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Decoration/UIDecoration", false);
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
