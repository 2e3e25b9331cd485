using UnityEngine;

/// <summary>
/// Logs the projection of (1,0,1) on forward and on -forward; both results are the same vector.
/// </summary>
public class Test : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Vector3 v1 = new Vector3(1, 0, 1);
        Vector3 v2 = this.transform.forward;
        
        Debug.Log(Vector3.Project(v1, v2));

        Debug.Log(Vector3.Project(v1, -v2));
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
