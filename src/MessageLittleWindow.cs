using UnityEngine;

/// <summary>
/// Last-awakened window becomes the static instance. remain counts down from dura each frame and is
/// never clamped, so it goes negative.
/// </summary>
public class MessageLittleWindow : MonoBehaviour {

    public static MessageLittleWindow instance;
    public float dura;
    public float remain;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        remain = dura;
	}
	
	// Update is called once per frame
	void Update () {
        remain -= Time.deltaTime;
	}

    void OnDestroy()
    {
        instance = null;
    }
}
