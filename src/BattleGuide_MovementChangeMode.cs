/*
 * Delay step that also switches the system loader to standard rotation when it starts; nothing
 * here switches it back.
 */
using UnityEngine;

public class BattleGuide_MovementChangeMode : BattleGuideDelayShow
{
    public BattleGuide_MovementChangeMode(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void Start()
    {
        base.Start();
        SystemLoader.Instance.standardRotate = true;
    }
}
