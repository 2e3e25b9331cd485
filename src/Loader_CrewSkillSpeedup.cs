using UnityEngine;

/// <summary>
/// Loader for the crew skill speed-up, UICrewSkillSpeedup (scenario crewSkillSpeedup). It loads the
/// player header and the speed-up window; UICrewSkill sets UICrewSkillSpeedup.skillID before the
/// load.
/// </summary>
public class Loader_CrewSkillSpeedup : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Crew/UICrewSkillSpeedup", false);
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
