using UnityEngine;

/// <summary>
/// Move step whose target is the scene object movePoint3.
/// </summary>
public class BattleGuide3_4 : BattleGuideMoveTo
{
	public BattleGuide3_4(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
		base(ev, title, sub, idx, completePercent, completeNotify)
	{
        movePoint = BattleGuideScene.instance.GetObject("movePoint3");
	}
}
