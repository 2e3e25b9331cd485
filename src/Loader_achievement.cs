using UnityEngine;

/// <summary>
/// Loader for a player's records and medals (scenario achievement). It loads the player header and
/// the record window; the parameters name the player (uid, name, clanID), for the window's script
/// in OnInit.
/// </summary>
public class Loader_achievement : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Achievement/UIAchievement", false);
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
