/*
 * Defines an AI tank that runs as a delegated AI with unconstrained, gravity-driven physics and,
 * during battle, keeps its turret and gun aimed at the player.
 */
using UnityEngine;

public class TankAIGuide : TankAIOnline {
	private Vector3 startPos;
	public override void Activate(){
		isAI = true;
		delegated = true;
		base.Activate();	
		Rigidbody body = gameObject.GetComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.None;
		body.useGravity = true;

		gameObject.AddComponent<PlayerViewTester>();
	}
	protected override void Update(){
		// Outside the battling state the tank does nothing.
		if(LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling){
			base.Update();
			if(TankPlayer.instance != null){
				part_turret.SetLookAt(TankPlayer.instance);
				part_gun.SetLookAt(TankPlayer.instance.transform.position);
			}
		}
	}
}
