using UnityEngine;

/// <summary>
/// Loader for the battle report history, UIBattleResultHistory (scenario battleHistroy). It loads
/// the player header and the history window.
/// </summary>
public class Loader_battleHistroy : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/BattleHistory/UIBattleResultHistory", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

    /// <summary>
    /// After loading, it only refreshes the shared header.
    /// </summary>
    public static void Done() {
        UIPlayerBasicProp.Refresh();
    }

}
