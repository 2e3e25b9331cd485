/*
 * Shows the snipe button with a highlight and ends on the next fire input; entering snipe view
 * only changes the hint.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_6 : BattleGuideStep {
	
	public BattleGuideStep1_6() {
		Init(GameEventType.PlayerControl_Fire, Common.Localized("敌方战车离我们较远,请开镜进行精准射击"), 
			GameEventType.PlayerControl_Snipe, GameEventType.PlayerControl_Fire);
	}
	
	public override void Start(){
		base.Start();
		UIBattle.instance.Go_BtnSnipe.SetActive(true);
		UIBattleGuideSimple.instance.ShowSniper();
	}
	
	public override void End(){
		UIBattleGuideSimple.instance.HideHightLight();
		base.End();
	}
	
	protected override void OnEvent (GameEventType ev, object[] args)
	{
		switch(ev){
		case GameEventType.PlayerControl_Snipe:
			UIBattleGuideSimple.instance.ShowHint(Common.Localized("射击!"),false);
			break;					
		}
		
		// Passes every event on so the fire input reaches the end check.
		base.OnEvent(ev, args);
	}
}
