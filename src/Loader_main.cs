using UnityEngine;

/// <summary>
/// Loader for the lobby (scenario main): the player header and UIMain, both made once by
/// SystemLoader.PreLoadUI and kept, with the garage's 3D view of the selected tank behind them.
/// </summary>
public class Loader_main : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Main/UIMain", true);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    /// <summary>
    /// The header is refreshed and the garage camera shown through the UI camera. From now on the
    /// game runs (SysEnv.isGameRun): a room that waited for the lobby (RoomHandle) is rebuilt by
    /// its SetOnFinish action, and a battle report that came while the lobby was hidden is shown.
    /// </summary>
    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        if (UIWareHouseTankCamera.mainCamera != null) {
            UIWareHouseTankCamera.mainCamera.gameObject.SetActive(true);
            UIWareHouseTankCamera.instance.enabled = true;
        }
        SystemLoader.UICamUseSolid(false);
        SysEnv.isGameRun = true;
        base.OnFinish(p);
        BattleResultModel.OnShowBattleResult();
    }

}
