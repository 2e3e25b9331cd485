using UnityEngine;

/// <summary>
/// Loader for the seven-day login board, UIActivitySevenDays (scenario activitySevenDay). It loads
/// the player header and the board.
/// </summary>
public class Loader_ActivitySevenDay : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Activity/UIActivitySevenDays", false);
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
