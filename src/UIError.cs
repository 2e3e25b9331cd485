using UnityEngine;

public class UIError : MonoBehaviour 
{
	public UILabel 		text;
	public UIButton		ok;
	
	public static UIError instance;
	
	// Use this for initialization
	void Start () 
	{
		// Set before hiding so other code can reach the popup while it is inactive.
		instance = this;
		gameObject.SetActive (false);
		// Adds to any click handlers already registered rather than replacing them.
		UIEventListener.Get(ok.gameObject).onClick += OnOk;
	}
	
	void OnOk(GameObject go)
	{
		Util.Log ("Ok");
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	
}
