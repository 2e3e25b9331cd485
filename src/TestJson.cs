using UnityEngine;

public class TestJson : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        int a = 2;

        int b = 4;

        // Logs 0 because 2 and 4 share no bits.
        Debug.Log(a & b);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
