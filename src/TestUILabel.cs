using UnityEngine;

public class TestUILabel : MonoBehaviour {

    public UILabel label;

	// Use this for initialization
	void Start () {

        Vector4 v = label.drawRegion;

        // Width and height of the drawn region, as fractions of the widget.
        Debug.Log(string.Format("{0},{1}", v.z-v.x, v.w-v.y));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
