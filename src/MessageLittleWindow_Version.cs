using UnityEngine;

public class MessageLittleWindow_Version : MonoBehaviour {

    public UILabel lable;
    public GameObject colseBtn;
    // Use this for initialization
    void Start () {

        // colseBtn must be assigned, or the click hookup fails.
        UIEventListener.Get(colseBtn).onClick = oncolse;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Closing destroys the whole window instead of hiding it.
    /// </summary>
    void oncolse(GameObject get)
    {
        Destroy(gameObject);
    }
}
