/*
 * Gives the move controls back and ends when the first enemy AI's health drops below 0.6; it
 * listens for no real event.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_7 : BattleGuideStep {
	
    TankAIManager.AIState ai;

	public BattleGuideStep1_7(){
        // Fetched when the step is built in InitGuide, not when it starts.
        ai = BattleGuideManager.GetAI(false, 0);
		Init(GameEventType.None, Common.Localized("消灭敌人"), GameEventType.None);
	}
	
	public override void Start(){
        UIBattle.instance.go_move_joystick.transform.parent.gameObject.SetActive(true);

        base.Start();
        
    }
	
	public override void End(){
		base.End();
	}
	
	public override void Update(){
        if( ai.tank.GetHealth() < 0.6f )
        {
            OnEndEvent();
        }
        else
        {
            base.Update();
        }
	}
}
