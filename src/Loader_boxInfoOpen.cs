using UnityEngine;

/// <summary>
/// Loader for the container screen, UIOpenBox (scenario boxInfoOpen). It loads the player header
/// and the container window.
/// </summary>
public class Loader_boxInfoOpen : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/OpenBox/UIOpenBox", false);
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
