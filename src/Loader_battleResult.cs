using UnityEngine;

/// <summary>
/// Loader for a battle's result, BattleResultView (scenario battleResult). The parameters hold
/// the BattleResultRsp (BattleResultModel.OnShowBattleResult).
/// </summary>
public class Loader_battleResult : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/BattleResult/UIBattleResult", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    /// <summary>
    /// The result view fills its pages from the report once it exists.
    /// </summary>
    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        Message.BattleResultRsp result = p != null ? p.obj as Message.BattleResultRsp : null;
        if (BattleResultView.instance != null && result != null)
            BattleResultView.instance.Refresh(result);
        base.OnFinish(p);
    }

}
