/*
 * Flags each frame whether this transform rotated or moved since the previous LateUpdate, which
 * records the reference values; stoping is true only when neither changed.
 */
using UnityEngine;

public class CameraChecker : MonoBehaviour 
{
	public static CameraChecker instance;

	public bool isMoving;
	public bool isRotating;
	
	protected Vector3 localAngle = Vector3.zero;
	protected Vector3 position = Vector3.zero;

	public bool stoping {
		get {
			bool b = !isMoving & !isRotating;
			return b;
		}
	}

	void Awake() {
		instance = this;
	}

	// Update is called once per frame
	void Update() 
	{
		if(localAngle != transform.localEulerAngles) { 
			isRotating = true;
		}
		else {
			isRotating = false;
		}

		// Movement counts only above 0.1 units per second, while any angle change counts as
		// rotation.
		if((position - transform.position).magnitude > 0.1f * Time.deltaTime) {
			isMoving = true;
		}
		else {
			isMoving = false;
		}
	}

	void LateUpdate() {
		localAngle = transform.localEulerAngles; 
		position = transform.position;
	}
}
