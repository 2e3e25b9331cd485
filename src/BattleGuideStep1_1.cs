/*
 * First step of tutorial 0: hides the battle UI, shows a swipe hand and ends on the first screen
 * swipe.
 */
using UnityEngine;

public class BattleGuideStep1_1 : BattleGuideStep {
	
	public BattleGuideStep1_1(){
		Init(GameEventType.PlayerControl_SwipeScreen, Common.Localized("请滑动屏幕移动炮塔"), GameEventType.PlayerControl_SwipeScreen);
	}
	
	public override void Start(){
		UIBattle.instance.gameObject.SetActive(false);
		UIBattleGuideSimple.instance.ShowSwipeHand(true);
		base.Start();
	}
	
	public override void End(){
		UIBattleGuideSimple.instance.ShowSwipeHand(false);
		base.End();
	}
}
