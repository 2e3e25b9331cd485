/*
 * First step of tutorial 1: guides the player to a point near the flag, keeps two teammates beside
 * the player and sends both enemy AIs to move1. Update checks once a second and ends the step when
 * the player is within 8 units of the target.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep2_1 : BattleGuideStep {
	
	Vector3 movePos;
	float nextTime;
	TankAIManager.AIState mate1;
	TankAIManager.AIState mate2;
	
	public BattleGuideStep2_1(){
		Init(GameEventType.None, Common.Localized("请移动到指定位置"), GameEventType.None);
	}
	
	public override void Start(){
		PlayerViewManagement.actived = false;//指引箭头指向目的地
		movePos = GameObject.FindWithTag("flag").transform.GetChild(0).transform.position;//推算方向到夺旗点后延长10寸
		// Pulls the target 10 units from the flag's first child toward the player; flag at (0,0,0)
		// and player at (0,0,100) gives (0,0,10).
		movePos += (TankPlayer.instance.transform.position - movePos).normalized * 10;
		BattleGuideManager.instance.ShowGuideLine(movePos);
		
		mate1 = BattleGuideManager.GetAI(true, 0);//激活盟友坦克
		BattleGuideManager.instance.AddActiveAI(mate1);
		
		mate2 = BattleGuideManager.GetAI(true, 1);
		BattleGuideManager.instance.AddActiveAI(mate2);
		
		var ai = BattleGuideManager.GetAI(false, 0);
		ai.MoveToPos(BattleGuideScene.instance.GetObject("move1").transform.position);
		BattleGuideManager.instance.AddActiveAI(ai);
		
		ai = BattleGuideManager.GetAI(false, 1);
	    ai.MoveToPos(BattleGuideScene.instance.GetObject("move1").transform.position);
		BattleGuideManager.instance.AddActiveAI(ai);
		
		base.Start();
	}
	
	public override void End(){	    
		base.End();
	}
	
	public override void Update(){
		if(Time.time - nextTime > 0){
				nextTime = Time.time + 1;
			
			if(Vector3.Distance(TankPlayer.instance.transform.position, movePos) < 8)
			{
				OnEndEvent();
			}
			
			// On each check the teammates are sent 4 units to the player's right and left, so they
			// follow the player.
			mate1.MoveToPos(TankPlayer.instance.transform.position + TankPlayer.instance.transform.right * 4);
			mate2.MoveToPos(TankPlayer.instance.transform.position - TankPlayer.instance.transform.right * 4);
		}
	}
}
