using UnityEngine;

public class TestUIButton : MonoBehaviour {
    public UIButton bt;
	// Use this for initialization
	void Start () {
        // Disabling also shows the button's disabled look.
        bt.isEnabled = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
