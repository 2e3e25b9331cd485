/*
 * Drives an AI tank's attack on one target. SetTarget stores the target, and each Update aims gun
 * and turret at it while it lives, firing weapon 0 once the weapon can fire, the turret has
 * stopped turning, TankAIOnline.TestAttack passes and DelayFire does not hold back. SetState
 * remembers the previous state, and PostAction resets the state to none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ActionAttack:AIAction {
	public enum State
	{
		none,

		findAttackPos,
		moveAttackPos,
		stayFire,
	};
    protected TankAIOnline tank;
	public TankBase  targetTank;
	
    protected State    state;

    public float actionTime = 0;
    public float nextFireTime = 0;
	public ActionAttack(TankAIOnline t)
	{
		tank = t;
		state = State.none;
	}
    public void SetTarget(TankBase tb)
    {
        // Setting the same target again keeps actionTime, so it marks when the current target was
        // first chosen.
        if (targetTank != tb)
        {
            actionTime = Time.time;
            targetTank = tb;
        }
    }
    Vector3 targetHitPos
    {
        get
        {
            
            if (targetTank!=null)
            {
               return targetTank.GetDummy("d_hit").position;
            }
            return Vector3.zero;
          
            
        }
    }
    public void PreAction()
    {

    }
    public void Do()
    {

    }
	BoxCollider currentHide;
	RaycastHit hitInfo;

	void SetState(State s, System.Object arg)
	{
		if (state != s)
		{
			prevState = state;
			state = s;

			switch (s)
			{
			case State.findAttackPos:
			
				break;
			
			case State.stayFire:
				// Entering stayFire records where the tank stood at that moment.
				stayFirePos = tank.transform.position;
				break;
			case State.moveAttackPos:
				break;
			}

		}
	}


public void PostAction()
{
	SetState (State.none, null);
}
	protected float moveTestAttackTime = 0;
	int dir = 0;
	protected Vector3 stayFirePos = Vector3.zero;
	protected State prevState;
	
	//延迟发射
	bool DelayFire()
	{
		// Targets above level 5 keep a zero delay, so they are never held back.
		float delayHitTime = 0;
		if (tank != null && targetTank != null && targetTank.data.Level <= 5)
		{
			// For a player target the delay shrinks with level: level 1 waits 50 s after its last
			// hit and level 5 waits 10 s. AI tanks in the player's group wait 2 s, and other tanks
			// wait 6 s.
			if (targetTank.isPlayer)
				delayHitTime = 50f / targetTank.data.Level;
			else if (TankPlayer.instance != null && tank.GetGroup() == TankPlayer.instance.GetGroup())
				delayHitTime = 2;
			else
				delayHitTime = 6;
		}
		
		if (Time.time - targetTank.lastHitTime < delayHitTime)
			return true;
		return false;
	}
	List<Vector3> attackPos = new List<Vector3>();
public void Update()
{
	if (targetTank != null && targetTank.IsAlive () )
	{
		tank.part_gun.SetLookAt (targetTank);
		tank.part_turret.SetLookAt (targetTank);
		if (tank.GetWeapon(0).CanFire() && !DelayFire() && !tank.part_turret.moving && TankAIOnline.TestAttack (tank, targetTank)) {
			tank.turret.SetFireDir (TankFireControl.GetFireDir (tank));
			tank.GetWeapon(0).Fire (true);
			nextFireTime = Time.time + tank.GetWeapon(0).GetCD ();
		}
	}
	
}

};
