using UnityEngine;

/// <summary>
/// Loader for the garage (scenario tankShowRoom): the player header over the 3D view of the
/// selected tank, with no window of its own.
/// </summary>
public class Loader_TankShowRoom : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    /// <summary>
    /// Puts the selected tank in the garage and shows the garage camera through the UI camera.
    /// </summary>
    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        DataWrapper.PlayerTank tank = DataWrapper.Player.instance.currentSelectedTank;
        if (tank != null)
            UIWareHouseTankCamera.LoadTank(tank.id, !tank.isInBattle());
        if (UIWareHouseTankCamera.mainCamera != null) {
            UIWareHouseTankCamera.mainCamera.gameObject.SetActive(true);
            UIWareHouseTankCamera.instance.enabled = true;
        }
        SystemLoader.UICamUseSolid(false);
        base.OnFinish(p);
    }

}
