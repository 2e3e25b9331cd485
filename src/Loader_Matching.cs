using UnityEngine;

/// <summary>
/// Loader for the matching screen (scenario matching). It loads the player header and the matching
/// window; the parameters hold the MatchingInfoRsp, for the window's script in OnInit.
/// </summary>
public class Loader_Matching : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Matching/UIMatching", true);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

    /// <summary>
    /// After loading, the wait for the server (the room's start) is over and the shared header is
    /// refreshed.
    /// </summary>
    public static void Done() {
        Common.HideLoading();
        UIPlayerBasicProp.Refresh();
    }

}
