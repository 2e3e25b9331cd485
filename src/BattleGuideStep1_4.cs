/*
 * Sends the player's teammate to move2 and places the first enemy AI at that point. The step hides
 * the player's move controls and ends when the player first detects an enemy.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_4 : BattleGuideStep {
	TankAIManager.AIState playerAI;
	TankAIManager.AIState enemyAI1;
	Vector3 movePos;
	float nextTime;
	
	public BattleGuideStep1_4(){
		Init(GameEventType.PlayerFirstEnemyDetected, Common.Localized("你的队友正在侦查敌人"), GameEventType.PlayerFirstEnemyDetected);
	}
	
	public override void Start(){
		base.Start();
		
		playerAI = BattleGuideManager.GetAI(true, 0);
		BattleGuideManager.instance.AddActiveAI(playerAI);
		enemyAI1 = BattleGuideManager.GetAI(false, 0);
		BattleGuideManager.instance.AddActiveAI(enemyAI1);
		
		UIBattle.instance.go_move_joystick.transform.parent.gameObject.SetActive(false);
		
		movePos = BattleGuideScene.instance.GetObject("move2").transform.position;
		playerAI.MoveToPos(movePos);
		enemyAI1.tank.transform.position = movePos;
		enemyAI1.MoveToPos(movePos);
	}
	
	public override void End(){
		// Turns the view back on even if the teammate never got within 50 units.
		PlayerViewManagement.actived = true;

		BattleGuideManager.instance.RemoveActiveAI(playerAI);
		BattleGuideManager.instance.RemoveActiveAI(enemyAI1);
	
		base.End();
	}
	
	public override void Update(){	
		
		// Checked at most every 0.2 s: once the teammate is within 50 units of move2 the player
		// view comes back on.
		if(Time.time - nextTime > 0){
			if(Vector3.Distance(playerAI.tank.transform.position, movePos) < 50)
			{
				PlayerViewManagement.actived = true;
			}
			nextTime = Time.time + 0.2f;
		}
	}
}
