/*
 * Ends on the player's first shot. When the aim can hit the target it changes the hint, then shows
 * and highlights the fire joystick.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_5 : BattleGuideStep {
	
	public BattleGuideStep1_5() {
		Init(GameEventType.PlayerFire, Common.Localized("发现敌方战车!,请移动炮塔瞄准"), 
			GameEventType.PlayerCanHitTarget, GameEventType.PlayerFire);
	}
	
	public override void Start(){
		base.Start();
	}
	
	public override void End(){
		base.End();
	}
	
	protected override void OnEvent (GameEventType ev, object[] args)
	{
		switch(ev){
		case GameEventType.PlayerCanHitTarget:
			UIBattleGuideSimple.instance.ShowHint(Common.Localized("就是现在,开火"), false);
			UIBattle.instance.go_fire_joystick.SetActive(true);
			UIBattleGuideSimple.instance.ShowJoystickFire();
			break;
			
		case GameEventType.PlayerControl_Fire:
			break;
		
		}
		
		// Every event still reaches the base, so PlayerFire ends the step.
		base.OnEvent(ev, args);
	}
}
