/*
 * Previews a tank's joystick movement as chains of arrow segments ahead of or behind its body.
 * Active parents the front and back segment lists under two dummy objects set at the front and
 * rear of the body's mesh bounds. The public Show turns a joystick vector into a turn angle and a
 * direction. The private Show then lays out the chain: the first segment goes at its start
 * position, and each later one is offset by length from the one before it and, on curves, turned
 * by degree. Segments not in use are moved far off rather than deactivated, while ShowArrows
 * toggles their active state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrow : MonoBehaviour {
	public enum Dir {
		None,
		Front,
		FrontLeft,
		FrontRight,
		Back,
		BackLeft,
		BackRight,
		RotateLeft,
		RotateRight,
	}
	public TankPlayer player;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the public Show routes its layout through it.
	/// </summary>
	public static Arrow instance;
	
	public List<GameObject> fronts = new List<GameObject>();
	
	public List<GameObject> backs = new List<GameObject>();
	
	public Vector3 startFontPosition;
	
	public Vector3 startBackPosition;
	
	public float length = 6f;
	
	/// <summary>
	/// Per-segment yaw step in degrees for curved chains; the public Show overwrites it on each
	/// call and keeps it within ±DrgreeMax.
	/// </summary>
	public float degree = 30f;

	private bool showArrow = true;
	
	public const float DrgreeMax = 30F;

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		instance = null;
	}

	void Start() {
	}

	public void ShowArrows(bool b) {
		// Only acts on a change, so repeated calls with the same value don't touch every segment.
		if(showArrow != b) {
			showArrow = b;
			for(int i = 0; i < fronts.Count; i++) {
				fronts[i].SetActive(b);
			}
			for(int i = 0; i < backs.Count; i++) {
				backs[i].SetActive(b);
			}
		}
	}

	public void Active() {
		if(player != null) {
			showArrow = true;

			MeshRenderer mr = player.tankParts.cheshen.GetComponent<MeshRenderer>();
			GameObject frontDummy = new GameObject("frontDummy");
			Common.AddToParent(frontDummy.transform, player.transform);
			// Bounds size is in world units, so dividing by the player's z scale converts it into
			// the dummy's local space. For bounds depth 8 and scale 2 the local z is 2, which
			// lands 4 world units ahead, at the body's front edge.
			frontDummy.transform.localPosition = new Vector3(0f, 1.2f, mr.bounds.size.z * 0.5f) / player.transform.localScale.z;

			GameObject rearDummy = new GameObject("rearDummy");
			Common.AddToParent(rearDummy.transform, player.transform);
			rearDummy.transform.localPosition = new Vector3(0f, 1.2f, mr.bounds.size.z * -0.5f) / player.transform.localScale.z;

			foreach(GameObject go in fronts) {
				go.transform.parent = frontDummy.transform;
				go.transform.position = Vector3.one;
				go.transform.localScale = Vector3.one * 0.1f;
				go.transform.localRotation = Quaternion.identity;
			}
			foreach(GameObject go in backs) {
				go.transform.parent = rearDummy.transform;
				go.transform.position = Vector3.one;
				go.transform.localScale = Vector3.one * 0.1f;
				go.transform.localRotation = Quaternion.identity;
			}
		}
	}

	void Show(Dir dir) {
		switch(dir) {
		case Dir.None:
			foreach(GameObject go in backs) {
				// Parking at a far position hides a segment while leaving it active.
				go.transform.position = Vector3.one * 100000f;
			}
			foreach(GameObject go in fronts) {
				go.transform.position = Vector3.one * 100000f;
			}
			break;
		case Dir.Front:
			fronts[0].transform.localPosition = startFontPosition;
			for(int i = 1; i < fronts.Count; i++) {
				// Straight chain: each segment steps length along the previous segment's forward
				// and copies its rotation.
				fronts[i].transform.position = fronts[i - 1].transform.position + fronts[i-1].transform.forward * length;
				fronts[i].transform.rotation = fronts[i - 1].transform.rotation;
			}
			foreach(GameObject go in backs) {
				go.transform.position = Vector3.one * 100000f;
			}
			break;
		case Dir.FrontLeft:
		case Dir.FrontRight:
			fronts[0].transform.localPosition = startFontPosition;
			for(int i = 1; i < fronts.Count; i++) {
				// Rotation is set before position so each segment advances along its own turned
				// forward, bending the chain by degree per step.
				fronts[i].transform.rotation = fronts[i - 1].transform.rotation * Quaternion.Euler(0, degree, 0);
				fronts[i].transform.position = fronts[i - 1].transform.position + fronts[i].transform.forward * length;
			}
			foreach(GameObject go in backs) {
				go.transform.position = Vector3.one * 100000f;
			}
			break;
		case Dir.Back:
			backs[0].transform.localPosition = startBackPosition;
			for(int i = 1; i < backs.Count; i++) {
				backs[i].transform.position = backs[i - 1].transform.position - backs[i-1].transform.forward * length;
				backs[i].transform.rotation = backs[i - 1].transform.rotation;
			}
			foreach(GameObject go in fronts) {
				go.transform.position = Vector3.one * 100000f;
			}
			break;
		case Dir.BackLeft:
		case Dir.BackRight:
			backs[0].transform.localPosition = startBackPosition;
			for(int i = 1; i < backs.Count; i++) {
				backs[i].transform.rotation = backs[i - 1].transform.rotation * Quaternion.Euler(0, -degree, 0);
				backs[i].transform.position = backs[i - 1].transform.position - backs[i].transform.forward * length;
			}
			foreach(GameObject go in fronts) {
				go.transform.position = Vector3.one * 100000f;
			}
			break;
		case Dir.RotateLeft:
		case Dir.RotateRight:
			fronts[0].transform.localPosition = startFontPosition;
			for(int i = 1; i < fronts.Count; i++) {
				fronts[i].transform.rotation = fronts[i - 1].transform.rotation * Quaternion.Euler(0, degree, 0);
				fronts[i].transform.position = fronts[i - 1].transform.position + fronts[i].transform.forward * length;
			}
			backs[0].transform.localPosition = startBackPosition;
			for(int i = 1; i < backs.Count; i++) {
				backs[i].transform.rotation = backs[i - 1].transform.rotation * Quaternion.Euler(0, degree, 0);
				backs[i].transform.position = backs[i - 1].transform.position - backs[i].transform.forward * length;
			}
			break;
		}
	}

	public void Show(Vector2 vec) {
		// The horizontal share of the joystick maps to up to 90 degrees, clamped to ±30. With
		// vec.x at a sixth of the radius the step is 15; at half the radius, 45 becomes 30.
		float tempdegree = vec.x / UIJoystick.radius * 90;
		if(tempdegree > 0)
			degree = tempdegree > DrgreeMax ? DrgreeMax : tempdegree ;
		else
			degree = tempdegree < -DrgreeMax ? -DrgreeMax : tempdegree ;

		// Any vertical input picks a driving direction; purely horizontal input shows turning in
		// place, and no input at all hides the chains.
		if(Mathf.Abs(vec.y) > 0) {
			if(vec.x < 0 && vec.y > 0) {
				instance.Show(Arrow.Dir.FrontLeft);
			}
			else if(vec.x > 0 && vec.y > 0) {
				instance.Show(Arrow.Dir.FrontRight);
			}
			else if(vec.x == 0 && vec.y > 0) {
				instance.Show(Arrow.Dir.Front);
			}
			else if(vec.x == 0 && vec.y < 0) {
				instance.Show(Arrow.Dir.Back);
			}
			else if(vec.x < 0 && vec.y < 0) {
				instance.Show(Arrow.Dir.BackLeft);
			}
			else if(vec.x > 0 && vec.y < 0) {
				instance.Show(Arrow.Dir.BackRight);
			}
			else {
				instance.Show(Arrow.Dir.None);
			}
		}
		else {
			if(vec.x > 0) {
				instance.Show(Arrow.Dir.RotateRight);
			}
			else if(vec.x < 0) {
				instance.Show(Arrow.Dir.RotateLeft);
			}
			else {
				instance.Show(Arrow.Dir.None);
			}
		}
	}
}
