using UnityEngine;

/// <summary>
/// Loader for the clan settings, ClansSettingView (scenario clansSettings). It loads the player
/// header and the settings window; "page" names the tab, for the window's script in OnInit.
/// </summary>
public class Loader_clansSettings : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Clans/UIClansSetting", false);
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
