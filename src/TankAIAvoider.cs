/*
 * Keeps AI tanks from running into other tanks. AddAI pairs each new AI with every other tank, and
 * each frame the TankAIAvoider component re-measures each pair's distance and heading, then
 * switches the pair's AI tanks between normal movement and avoid mode. Pairs live in static lists
 * shared by all instances, which are cleared when a component is destroyed. Within a frame, every
 * pair is measured before any pair applies its movement changes.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class TankAIAvoider : MonoBehaviour {
	protected class AvoidPair {
		public enum Condition {
			contacted,
			oppsiteContacted,
			safe,
		}

		private Vector2 cur1 = Vector2.zero;
		private Vector2 furture1 = Vector2.zero;
		private Vector2 cur2 = Vector2.zero;
		private Vector2 furture2 = Vector2.zero;

		public TankBase tank1, tank2;
		protected TankBase avoider, avoidTarget;
		public float tank1Speed, tank2Speed, dist;
		protected TankBase aheadTank, behindTank, fasterTank, slowerTank;
		protected Condition cond = Condition.safe, prevCondition = Condition.safe;
		protected float contactLength;

		public AvoidPair(TankBase t, TankBase tb){
			tank2 = t;
			tank1 = tb;

			// Tanks count as in contact when dist falls below 60% of their summed lengths; for
			// example, lengths 5 and 7 give 7.2.
			contactLength = (tank2.tankLength + tank1.tankLength) * 0.6f;

			// Between two AI tanks the lower data.Type avoids; when the types are equal, tank2
			// avoids and avoidTarget is tank1.
			if(tank1.isAI && tank2.isAI){
				if(tank1.data.Type < tank2.data.Type)
					avoider = tank1;
				else
					avoider = tank2;
			}else if(tank1.isAI){
				avoider = tank1;
			}else{
				avoider = tank2;
			}

			if(avoider == tank1)
				avoidTarget = tank2;
			else
				avoidTarget = tank1;
		}
		public Condition GetCondition(){
			return cond;
		}

		private bool oppsite;
		protected void SetTankAvoidSpeed(TankBase tb, float f){
			if(tb.isAI){
				TankAIOnline ai = tb as TankAIOnline;

				ai.aiState.move.SetAvoidSpeed(f);
			}
		}
		protected void SetTankMoveMode(TankBase tb, ActionMove.Mode mode){
			if(tb.isAI){
				TankAIOnline ai = tb as TankAIOnline;
				ai.aiState.move.SetMode(mode);

				if(mode == ActionMove.Mode.avoid){
					if(tb == tank1)
						ai.aiState.move.SetAvoider(tank2);
					else
						ai.aiState.move.SetAvoider(tank1);
				}
			}
		}

		private bool activate = true;
		private float time;
		public void ProcessCondition(){
			// Acts once per change. SetCondition leaves prevCondition different from cond, and
			// this line clears that difference after the change is applied.
			if(prevCondition != cond){
				prevCondition = cond;
				switch(cond){
					case Condition.safe:
					SetTankAvoidSpeed(avoider, -1);
					SetTankMoveMode(avoider, ActionMove.Mode.move);

					SetTankAvoidSpeed(avoidTarget, -1);
					SetTankMoveMode(avoidTarget, ActionMove.Mode.move);
					break;

					case Condition.contacted:
					case Condition.oppsiteContacted:
					// When the faster tank is not AI, only the slower tank is told to avoid.
					// Otherwise the faster AI tank avoids and the slower one keeps its normal move
					// mode.
					if(!fasterTank.isAI){
						SetTankAvoidSpeed(slowerTank, -1);
						SetTankMoveMode(slowerTank, ActionMove.Mode.avoid);
					}else{
						SetTankAvoidSpeed(slowerTank, -1);
						SetTankAvoidSpeed(fasterTank, -1);
						SetTankMoveMode(slowerTank, ActionMove.Mode.move);
						SetTankMoveMode(fasterTank, ActionMove.Mode.avoid);
					}
					break;
				}
			}
		}
		protected void SetCondition(Condition c){
			if(cond != c){
				prevCondition = cond;
				cond = c;
			}
		}
		
		private void Process(){
			if(!activate)
				return;

			// A missing or dead tank switches the pair off for good, and the pair reports safe
			// from then on.
			if(tank1 == null || !tank1.IsAlive()){
				activate = false;
				SetCondition(Condition.safe);
				return;
			}else if(tank2 == null || !tank2.IsAlive()){
				activate = false;
				SetCondition(Condition.safe);
				return;
			}

			if(Time.time > time){
				if(tank1.GetCurrentSpeed() > tank2.GetCurrentSpeed()){
					slowerTank = tank2;
					fasterTank = tank1;
				}else{
					slowerTank = tank1;
					fasterTank = tank2;
				}
				// A negative dot product of the two move directions marks the tanks as heading in
				// opposing directions.
				float d = Vector3.Dot(tank1.GetMoveDir(), tank2.GetMoveDir());
				if(d >= 0){
					oppsite = false;
				}else{
					oppsite = true;
				}
				
				// Takes the avoider's position in avoidTarget's local frame, and dist subtracts
				// the local up component from its full length; for example, (0, 3, 4) gives 5 - 3
				// = 2.
				Vector3 ap = avoidTarget.transform.InverseTransformPoint(avoider.transform.position);
				dist = ap.magnitude - Mathf.Abs(ap.y);
				// The next measurement is due after dist/40 seconds, but never less than 0.2 s, so
				// a pair 30 apart waits 0.75 s; until then the last condition stands.
				time = Time.time + Mathf.Max(0.2f, dist / 40f);
				
				if(dist > 30){
					SetCondition(Condition.safe);
				}else{
					// Each tank's path runs from one tank length behind it, along its move
					// direction, to GetFuturePos(4), flattened to XZ for the 2D segment test.
					Vector3 cur3d = tank1.transform.position - tank1.GetMoveDir() * tank1.tankLength;
					cur1.x = cur3d.x;
					cur1.y = cur3d.z;
					Vector3 furture3d = tank1.GetFuturePos(4);
					furture1.x = furture3d.x;
					furture1.y = furture3d.z;
					cur3d = tank2.transform.position - tank2.GetMoveDir() * tank2.tankLength;
					cur2.x = cur3d.x;
					cur2.y = cur3d.z;
					furture3d = tank2.GetFuturePos(4);
					furture2.x = furture3d.x;
					furture2.y = furture3d.z;

					if(FasterLineSegmentIntersection(cur1, furture1, cur2, furture2)){
						if(dist < contactLength){
							if(!oppsite){
								SetCondition(Condition.contacted);
							}else{
								SetCondition(Condition.oppsiteContacted);
							}
						}else{
							SetCondition(Condition.safe);
						}
					}else{
						if(dist < contactLength){
							if(!oppsite){
								SetCondition(Condition.contacted);
							}else{
								SetCondition(Condition.oppsiteContacted);
							}
						}else{
							SetCondition(Condition.safe);
						}
					}
				}
			}
		}
		public void Update(){
			Process();
		}
	}

	/// <summary>
	/// pairs keeps every pair ever added, while processPairs is rebuilt each frame with the pairs
	/// that are not safe.
	/// </summary>
	protected static List<AvoidPair> pairs = new List<AvoidPair>();
	protected static List<AvoidPair> processPairs = new List<AvoidPair>();
	/// <summary>
	/// The check is order-independent, so (A, B) and (B, A) count as the same pair.
	/// </summary>
	protected static bool ContainsPair(TankBase t1, TankBase t2){
		for(int i = 0; i < pairs.Count; i++){
			AvoidPair p = pairs[i];
			if((p.tank1 == t1 && p.tank2 == t2) || (p.tank2 == t1 && p.tank1 == t2))
				return true;
		}
		return false;
	}
	/// <summary>
	/// The new AI becomes tank2 of each pair it gets with another tank in SceneObjectList.tanks.
	/// </summary>
	public static void AddAI(TankAIOnline ai){
		for(int i = 0; i < SceneObjectList.tanks.Count; i++){
			TankBase tb = SceneObjectList.tanks[i];
			if(tb == ai)
				continue;
			if(!ContainsPair(tb, ai)){
				pairs.Add(new AvoidPair(ai, tb));
			}
		}
	}
	
	void OnDestroy(){
		pairs.Clear();
		processPairs.Clear();
	}
	
	public static void Create(){
		GameObject avoiderObject = new GameObject("AIAvoider");
		avoiderObject.AddComponent<TankAIAvoider>();
	}
	
	void Update(){
		processPairs.Clear();
		for(int i = 0; i < pairs.Count; i++){
			AvoidPair p = pairs[i];
			p.Update();
		}
		// Safe pairs apply their changes first and non-safe pairs after them. So when a tank
		// belongs to several pairs, a contacting pair's avoid settings are set after, and can
		// override, resets from pairs that turned safe.
		for(int i = 0; i < pairs.Count; i++){
			AvoidPair p = pairs[i];
			if(p.GetCondition() != AvoidPair.Condition.safe){
				processPairs.Add(p);
			}else{
				p.ProcessCondition();
			}
		}
		for(int i = 0; i < processPairs.Count; i++){
			AvoidPair p = processPairs[i];
			p.ProcessCondition();
		}
	}
	/// <summary>
	/// Tests whether segment p1-p2 crosses segment p3-p4 without dividing. Each numerator must lie
	/// between 0 and its denominator, with signs respected. Parallel segments, which have a zero
	/// denominator, never count. For example, (0,0)-(2,0) against (1,-1)-(1,1) gives 2/4 on both
	/// segments, a hit at (1,0).
	/// </summary>
	static bool FasterLineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4){ 
		Vector2 a = p2 - p1; 
		Vector2 b = p3 - p4; 
		Vector2 c = p1 - p3; 

		float alphaNumerator = b.y*c.x - b.x*c.y; 
		float alphaDenominator = a.y*b.x - a.x*b.y; 
		float betaNumerator = a.x*c.y - a.y*c.x; 
		float betaDenominator = a.y*b.x - a.x*b.y; 

		bool doIntersect = true; 

		if (alphaDenominator == 0 || betaDenominator == 0) { 
			doIntersect = false; 
		} else { 

			if (alphaDenominator > 0) { 
				if (alphaNumerator < 0 || alphaNumerator > alphaDenominator) { 
					doIntersect = false; 
				} 
			} else if (alphaNumerator > 0 || alphaNumerator < alphaDenominator) { 
				doIntersect = false; 
			} 

			if (doIntersect && betaDenominator > 0) { 
				if (betaNumerator < 0 || betaNumerator > betaDenominator) { 
					doIntersect = false; 
				} 
			} else if (betaNumerator > 0 || betaNumerator < betaDenominator) { 
				doIntersect = false; 
			} 
		} 

		return doIntersect; 
	} 
}
