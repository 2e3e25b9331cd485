using UnityEngine;

/// <summary>
/// Loader for the crew proficiency training, UICrewProficiency (scenario crewProficiency). It loads
/// the player header and the training window.
/// </summary>
public class Laoder_CrewProficiency : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Crew/UICrewProficiency", false);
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
