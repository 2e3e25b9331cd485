using UnityEngine;

/// <summary>
/// Loader for the activity list, UIActivityMain (scenario activityMain). It loads the player header
/// and the activity window.
/// </summary>
public class Loader_ActivityMain : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Activity/UIActivityMain", false);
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
