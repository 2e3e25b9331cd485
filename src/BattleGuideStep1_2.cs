/*
 * Brings the battle UI back with the move joystick and fire button but no snipe button. It
 * highlights the joystick and ends on the first move input, and End clears the highlight.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_2 : BattleGuideStep {
	
	public BattleGuideStep1_2() {
		Init(GameEventType.PlayerControl_Move, Common.Localized("请拖动左边的按钮控制坦克的移动"), GameEventType.PlayerControl_Move);
	}
	
	public override void Start(){
        UIBattle.instance.gameObject.SetActive(true);
        UIBattle.instance.go_move_joystick.transform.parent.gameObject.SetActive(true);
        UIBattle.instance.go_move_joystick.SetActive(true);
        UIBattle.instance.Go_BtnSnipe.SetActive(false);
        UIBattle.instance.Btn_Fire.gameObject.SetActive(true);
        UIBattleGuideSimple.instance.ShowJoystickMove();
        base.Start();
	}
	
	public override void End(){
		UIBattleGuideSimple.instance.HideHightLight();
		base.End();
	}
}
