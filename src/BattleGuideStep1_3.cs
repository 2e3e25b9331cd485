/*
 * Shows the guide line to move1, sends the player side's first AI to moveAI1 and turns the player
 * view off. No events are listened for: Update ends the step when the player is within 8 units of
 * the target, and End stops the AI and hides the line.
 */
using UnityEngine;
using DortaLix;

public class BattleGuideStep1_3 : BattleGuideStep {
	
	private TankAIManager.AIState ai;
	private Vector3 movePos;
	
	public BattleGuideStep1_3(){
		Init(GameEventType.None, Common.Localized("请移动到目标位置"));
	}
	
	public override void Start(){
		
		movePos = BattleGuideScene.instance.GetObject("move1").transform.position;//箭头指向移动目标
		BattleGuideManager.instance.ShowGuideLine(movePos);
		
		ai = BattleGuideManager.GetAI(true, 0);//启动AI
		BattleGuideManager.instance.AddActiveAI(ai);
		ai.MoveToPos(BattleGuideScene.instance.GetObject("moveAI1").transform.position);//启动AI旁边坦克移动
		
		PlayerViewManagement.actived = false;//隐藏所有坦克
		base.Start();		
	}
	
	public override void End(){
		BattleGuideManager.instance.RemoveActiveAI(ai);
		BattleGuideManager.instance.HideGuideLine();//关掉箭头和划线
		base.End();
	}
	
	public override void Update(){
		if(Vector3.Distance(TankPlayer.instance.transform.position, movePos) < 8)
		{
			OnEndEvent();//一旦玩家到达坐标，结束
		}
	}
}
