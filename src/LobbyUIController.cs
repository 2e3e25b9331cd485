using UnityEngine;

public class LobbyUIController : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	    // The lobby panel is pushed in Awake, so it exists before any Start runs.
	    UIManager.Instance.PushUI("UI/LobbyPanel");
	}
	void Start () {
	}

    // Update is called once per frame
    void Update ()
    {

	}
}
