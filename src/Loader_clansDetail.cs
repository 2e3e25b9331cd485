using UnityEngine;

/// <summary>
/// Loader for a clan's detail, ClansDetailView (scenario clansDetail). It loads the player header
/// and the detail window, whose OnInit takes the clan from "clanID" (the player's own clan without
/// it).
/// </summary>
public class Loader_clansDetail : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Clans/UIClansDetail", false);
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
