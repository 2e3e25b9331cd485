using UnityEngine;

/// <summary>
/// Loader for the battle item, consumable and ammunition settings, UIBattleItemSelect (scenario
/// battle_item_setting). It loads the player header and the settings window, whose OnInit picks the
/// tab from "page".
/// </summary>
public class Loader_battleItem : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/BattleItem/UIBattleItemSelect", false);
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
