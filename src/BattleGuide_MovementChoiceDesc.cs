/*
 * Delay step whose Start only forwards to the parent, so it shows its title and advances after the
 * delay.
 */
using UnityEngine;

public class BattleGuide_MovementChoiceDesc : BattleGuideDelayShow
{
    public BattleGuide_MovementChoiceDesc(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
        base(ev, title, sub, idx, completePercent, completeNotify)
    {
    }

    public override void Start()
    {
        base.Start();
    }
}
