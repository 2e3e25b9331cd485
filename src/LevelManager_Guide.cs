using UnityEngine;

/// <summary>
/// The level of the first, offline training battle (scene "Guide", SysEnv.firstBattleGuide): the
/// normal level plus the guide's panel (UI/Guide/BattleGuide) and its scripted steps (BattleGuide),
/// which advance every frame. While it runs (guiding) the tanks' bodies stay still until the battle
/// starts; the steps undo nothing when the level goes, so their events are taken off then.
/// </summary>
public class LevelManager_Guide : LevelManagerBase
{
    public static bool guiding = false;

    private const string GuidePanelPath = "UI/Guide/BattleGuide";

    public override void Init()
    {
        guiding = true;
        base.Init();
        Common.AddToUI(Common.GenerateResource(GuidePanelPath, ObjectState.State.Normal));
        BattleGuide.Init();
    }

    void Update()
    {
        BattleGuide.Update();
    }

    protected override void Destroy()
    {
        BattleGuide.UnReg();
        guiding = false;
        base.Destroy();
    }
}
