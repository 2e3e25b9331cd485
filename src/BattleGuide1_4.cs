/*
 * Same look-at step as its parent, aimed at lookat2; the parent constructor has already activated
 * lookat1 before the target is replaced.
 */
using UnityEngine;

public class BattleGuide1_4 : BattleGuide1_3
{

    public BattleGuide1_4(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : base(ev, title, sub, idx, completePercent, completeNotify)
    {
        lookat = BattleGuideScene.instance.GetObject("lookat2");
        lookat.SetActive(true);
    }
}
