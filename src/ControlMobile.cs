/*
 * Orbits the camera around a target. Dragging with the mouse button held outside the UI changes
 * yaw x and pitch y in Update. LateUpdate clamps the pitch and eases the camera toward a point
 * distance behind the target along that rotation. The two private gesture checks compare two-touch
 * positions between frames.
 */
using UnityEngine;

public class ControlMobile : MonoBehaviour
{
	public Transform target;
	
	public float distance = 40.0f;
	public float distanceSpeed = 1f;
		
	public float xSpeed = 250.0f;
	public float ySpeed = 100.0f;
		
	public float yMinLimit = -20;
	public float yMaxLimit = 80;
	
	public float moveSpeed = 1.0f;

	public float x = 0.0f;
	public float y = 0.0f;

	private Vector2 oldPosition1, oldPosition2;

	public Vector3 moveDelta;

	public Vector3 offset;

	public float time;
	
	void Start() {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}
	
	void Update() {
		if(Input.GetMouseButton(0) && !UICamera.isOverUI) {
			// At the default speeds, each unit of mouse axis turns yaw by 250 × 0.02 = 5 degrees
			// and pitch by 2.
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		}
	}

	/// <summary>
	/// 是否是圆的半径扩大操作
	/// </summary>
	/// <returns><c>true</c>, if enlarge was ised, <c>false</c> otherwise.</returns>
	private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2) {
		//函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
		float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
		// Equal spans count as enlarging.
		if (leng1 > leng2) {
			//缩小手势
			return false;
		}
		else {
			//放大手势
			return true;
		}
	}

	/// <summary>
	/// 是否橡皮筋线段拉伸操作
	/// </summary>
	/// <returns><c>true</c>, if tranlate was ised, <c>false</c> otherwise.</returns>
	private bool isTranlate(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2) {
		// A non-negative dot product of the two touch movements counts as moving together,
		// including when one touch stays still.
		Vector2 v1 = nP1 - oP1;
		Vector2 v2 = nP2 - oP2;

		//两点平移的方向是否一致
		if (v1.x * v2.x + v1.y * v2.y >= 0) {
			return true;
		}
		else {
			return false;
		}
	}
		
	void LateUpdate() {
		if(target) {
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * (new Vector3(0.0f, 0.0f, -distance) + offset) + target.position;
			
			// time is the blend factor: 1 snaps to the orbit point, while 0 only shifts the camera
			// by moveDelta.
			transform.position = Vector3.Lerp(transform.position + moveDelta, position, time);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, time);
		}
	}
		
	static float ClampAngle(float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		// Wraps once by 360 before clamping, so -370 becomes -10 and stays within the default -20
		// to 80.
		return Mathf.Clamp(angle, min, max);
	}
}
