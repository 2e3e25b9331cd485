/*
 * Step that hides the battle UI and opens control mode selection, then restores the UI on End.
 * Start skips base.Start, so no title is set, started stays false and nothing is registered.
 */
using UnityEngine;

public class BattleGuide_ChooseMode : BattleGuideStepBase
{
    public BattleGuide_ChooseMode(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void Start()
    {
        UIBattle.instance.gameObject.SetActive(false);
        UIBattleGuide.instance.OnSelectControlMode();
    }

    public override void End()
    {
        UIBattle.instance.gameObject.SetActive(true);
        base.End();
    }
}
