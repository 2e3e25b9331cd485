using UnityEngine;

/// <summary>
/// Loader for the exchange screen, PlayerChangeView (scenario player_change_res): gold to coin
/// ("page=0") or to global experience ("page=1").
/// </summary>
public class Loader_change_res : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/PlayerChange/UIPlayerChange", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    /// <summary>
    /// Opens the tab that "page" names, the first one without it.
    /// </summary>
    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        if (GetScreen<PlayerChangeView>() != null) {
            string page = p != null ? p.GetValue("page") : null;
            PlayerChangeView.Show(string.IsNullOrEmpty(page) ? 0 : int.Parse(page));
        }
        base.OnFinish(p);
    }

}
