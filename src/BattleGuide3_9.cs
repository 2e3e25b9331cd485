using UnityEngine;

/// <summary>
/// Move-to step whose goal is the scene object movePoint4; the parent checks the distance and
/// advances.
/// </summary>
public class BattleGuide3_9 : BattleGuideMoveTo
{
	public BattleGuide3_9(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
		base(ev, title, sub, idx, completePercent, completeNotify)
	{
        movePoint = BattleGuideScene.instance.GetObject("movePoint4");
	}
}
