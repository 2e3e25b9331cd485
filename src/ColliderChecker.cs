/*
 * Turns this object's renderers and collider on when it is within checkDist of the aimed-at tank
 * and off when it is farther away. The check runs only during battle while the camera moves or
 * rotates.
 */
using UnityEngine;

public class ColliderChecker : MonoBehaviour
{
	public bool disabled;
	public float checkDist = 100;
	
	private float checkTime = 1f;
	private Renderer[] renderers;
	private Collider col;
	private Camera camera;

	void Awake() {
		renderers = GetComponentsInChildren<Renderer>();
		col = GetComponent<Collider>();
		
		camera = Camera.main;
	}
	
	void Check() {
		
		if(LevelManagerBase.GetState() != LevelManagerBase.BattleState.battling) {
			return;
		}
		if(UIAiming.Instance() == null 
			|| UIAiming.Instance().targetTank == null
			|| CameraChecker.instance == null) {
			return;
		}
		if(CameraChecker.instance.stoping) {
			return;
		}
		
		// Distance is measured in the target tank's local space, so that tank's scale affects it.
		Vector3 relative = UIAiming.Instance().targetTank.transform.InverseTransformPoint(transform.position);
		float distance = relative.magnitude;
		if(distance < checkDist) {
			for(int i = 0; i < renderers.Length; i ++) {
				Renderer r = renderers[i];
				if(r != null && r.enabled == false) {
					r.enabled = true;
				}
			}
			if(col != null) col.enabled = true;
			
			checkTime = Time.time + 1f;
		}
		else {
			for(int i = 0; i < renderers.Length; i ++) {
				Renderer r = renderers[i];
				if(r != null) {
					if(r.enabled) {
						r.enabled = false;
					}
				}
			}
			if(col != null) {
				if(col.enabled) {
					col.enabled = false;
				}
			}
			
			// Farther objects are rechecked less often: at distance 300 with checkDist 100 the
			// next check is 3 seconds away, while nearby ones recheck after 1 second.
			checkTime = Time.time + distance / checkDist;
		}
	}
	
	void Update() {
		if(disabled) return;
		
		if(Time.time > checkTime)
			Check();
	}
}
