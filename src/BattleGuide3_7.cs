/*
 * Delay-only step that shows its title and advances after the inherited two-second wait.
 */
using UnityEngine;

public class BattleGuide3_7 : BattleGuideDelayShow
{
    public BattleGuide3_7(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify)
        :
        base(ev, title, sub, idx, completePercent, completeNotify)
    {
    }
}
