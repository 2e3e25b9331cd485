using UnityEngine;

public class LifeTimeOnDestroy : MonoBehaviour {
    public float liftTime = 1f;
    // Use this for initialization
    void Start () {
        // liftTime is in seconds; the object is removed that long after it starts.
        Destroy(gameObject,liftTime);
    }
	
    // Update is called once per frame
    void Update () {
	
    }
}
