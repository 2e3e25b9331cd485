using UnityEngine;

/// <summary>
/// Locks world rotation to what it was at Awake, whatever the parent does.
/// </summary>
public class KeepRotation : MonoBehaviour {

	Quaternion rotation;
	// Use this for initialization
	void Awake () {
		rotation = this.transform.rotation;

	}
	
	// Update is called once per frame
	void Update () {
		this.transform.rotation =  rotation;
	}
}
