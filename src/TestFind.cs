using UnityEngine;

public class TestFind : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Both counts include only active loaded objects.
        GameObject[] t = GameObject.FindObjectsOfType<GameObject>();

        Debug.Log(t.Length);

        Transform[] t2 = GameObject.FindObjectsOfType<Transform>();

        Debug.Log(t2.Length);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
