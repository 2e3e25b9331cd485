using UnityEngine;

/// <summary>
/// Exposes the last-awakened window as a static instance, cleared when it is destroyed.
/// </summary>
public class MessageLittleWindowWithoutBorder : MonoBehaviour {

    public static MessageLittleWindowWithoutBorder instance;
    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        instance = null;
    }
}
