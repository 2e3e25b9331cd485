using UnityEngine;

public class TestMap : MonoBehaviour
{
    public GameObject btn_test;

	// Use this for initialization
	void Awake ()
    {
        // Wires the button in Awake, so btn_test must be assigned before the scene starts.
        UIEventListener.Get(btn_test).onClick = (GameObject go) =>
        {
            BeginTest();
        };
	}

    void BeginTest()
    {
    }

    void Start () {

    }

    // Update is called once per frame
    void Update () {
	
	}
}
