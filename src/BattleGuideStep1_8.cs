/*
 * Last step of tutorial 0: the first AIs of both sides fight in their area, and the step ends on
 * BattleEnd.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_8 : BattleGuideStep {
	TankAIManager.AIState playerAI;
    TankAIManager.AIState enemyAI;
	public BattleGuideStep1_8(){
		    Init(GameEventType.BattleEnd, Common.Localized("我们被发现了,消灭运动中的敌人"), GameEventType.BattleEnd);

	}
	
	public override void Start(){
		
		playerAI = BattleGuideManager.GetAI(true, 0);
		enemyAI = BattleGuideManager.GetAI(false, 0);	
		// Switches to the second enemy AI when the first one was destroyed in earlier steps.
		if(!enemyAI.tank.IsAlive())
			enemyAI = BattleGuideManager.GetAI(false, 1);
		BattleGuideManager.instance.AddActiveAI(playerAI);
		BattleGuideManager.instance.AddActiveAI(enemyAI);
			
			
		playerAI.SetDecision(TankAIManager.AIDecision.DecisionType.attackInArea, true);
		enemyAI.SetDecision(TankAIManager.AIDecision.DecisionType.attackInArea, true);
		
		base.Start();		
	}
	
	public override void End(){
		base.End();
	}
	
	public override void Update(){
		base.Update();
	}
}
