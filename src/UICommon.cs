using UnityEngine;

/// <summary>
/// UI
/// </summary>
public class UICommon : MonoBehaviour 
{
	public UIButton				back;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get (back.gameObject).onClick = OnBack;
	}
	
	void OnBack(GameObject go)
	{
		// Back always returns to the Main scene.
		ResManager.LoadLevel("Main");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
