/*
 * Move-to step whose goal is the scene object movePoint2; the parent checks the distance and
 * advances.
 */
using UnityEngine;

public class BattleGuide2_3 : BattleGuideMoveTo
{
	public BattleGuide2_3(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
		base(ev, title, sub, idx, completePercent, completeNotify)
	{
        movePoint = BattleGuideScene.instance.GetObject("movePoint2");
	}
}
