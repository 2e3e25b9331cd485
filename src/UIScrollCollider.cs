using UnityEngine;

/// <summary>
/// Counters vertical movement so the box collider stays put while the object scrolls.
/// </summary>
public class UIScrollCollider : MonoBehaviour {

	BoxCollider boxCol;
	Vector3 v ;
	Vector3 orgCenter;
	// Use this for initialization
	void Start () {
		boxCol = GetComponent<BoxCollider>();
		v = transform.localPosition;
		orgCenter = boxCol.center;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 center = boxCol.center;
		// Recomputed from the starting center each frame, so offsets never accumulate.
		center =  orgCenter- new Vector3(0,transform.localPosition.y,0);
		boxCol.center = center;
	}
}
