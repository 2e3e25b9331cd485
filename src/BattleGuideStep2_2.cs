/*
 * Second step of tutorial 1: turns the player view on, hides the move joystick and guide line and
 * sends both enemy AIs to a random point near the flag. On first enemy detection the player side's
 * first AI and both enemy AIs switch to attacking in their area. The step ends on BattleEnd.
 */
using UnityEngine;
using System;

public class BattleGuideStep2_2 : BattleGuideStep {
	
	Vector3 movePos;
	
	public BattleGuideStep2_2(){
		Init(GameEventType.BattleEnd, Common.Localized("除了消灭敌方战车,占领旗帜也可以获胜"), 
			GameEventType.PlayerFirstEnemyDetected, GameEventType.BattleEnd);
	}
	
	public override void Update()
	{	//踢出战斗		
        // While the player's health is below 0.3, each update removes both enemy AIs, which stops
        // them and leaves them unticked.
        if (TankPlayer.instance.GetHealth() < 0.3f)
        {
	        var ai = BattleGuideManager.GetAI(false, 0);
        	BattleGuideManager.instance.RemoveActiveAI(ai);
        	
        	ai = BattleGuideManager.GetAI(false, 1);
        	BattleGuideManager.instance.RemoveActiveAI(ai);
       	}
	} 
	
	public override void Start(){
		base.Start();
		UIBattle.instance.go_move_joystick.SetActive(false);
		PlayerViewManagement.actived = true;
		
		// Offsets the flag's first child by up to 10 units on x and z; both enemies share this one
		// point.
		movePos = GameObject.FindWithTag("flag").transform.GetChild(0).transform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), 0f, UnityEngine.Random.Range(-10f, 10f));
		var ai = BattleGuideManager.GetAI(false, 0);
		ai.MoveToPos(movePos);
		BattleGuideManager.instance.AddActiveAI(ai);
		
		ai = BattleGuideManager.GetAI(false, 1);
		ai.MoveToPos(movePos);
		BattleGuideManager.instance.AddActiveAI(ai);
		
		BattleGuideManager.instance.HideGuideLine();
	}
	
	protected override void OnEvent (GameEventType ev, object[] args)
	{		
		switch(ev)
		{		
			case GameEventType.PlayerFirstEnemyDetected:
				UIBattleGuideSimple.instance.ShowHint(Common.Localized("敌人出现了,保持占领旗帜"),false);
				var ai = BattleGuideManager.GetAI(true, 0);
				ai.SetDecision(TankAIManager.AIDecision.DecisionType.attackInArea, true);
				BattleGuideManager.instance.AddActiveAI(ai);
				
				ai = BattleGuideManager.GetAI(false, 0);
				ai.SetDecision(TankAIManager.AIDecision.DecisionType.attackInArea, true);
				BattleGuideManager.instance.AddActiveAI(ai);
				
				ai = BattleGuideManager.GetAI(false, 1);
				ai.SetDecision(TankAIManager.AIDecision.DecisionType.attackInArea, true);
				BattleGuideManager.instance.AddActiveAI(ai);
				
				break;
		
		}
		
		// Passes every event on so BattleEnd still ends the step.
		base.OnEvent(ev , args);
	}
	
	public override void End(){
		base.End();
	}
}
