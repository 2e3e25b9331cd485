/*
 * Every frame, shrinks the object when the screen aspect is narrower than
 * defaultWidth/defaultHeight plus 0.1, relative to the scale captured in Awake. Wider screens keep
 * the last applied scale.
 */
using UnityEngine;

public class UIScale : MonoBehaviour {

	public int width;
	public int height;
	public int defaultWidth = 694;
	public int  defaultHeight = 408 ;
	public Vector3 scale = Vector3.one;
	public Vector3 deScale = Vector3.zero;
	// Use this for initialization

	void Awake()
	{
		scale = transform.localScale;
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		width = Screen.width;
		height = Screen.height;

		//以16:9为标准来适应，9:6.5
		float defRate = defaultWidth / (float)defaultHeight;
		float curRate = width/(float)height;
		if (curRate < defRate + 0.1f) {
			// For example, 694/408 is about 1.70; a 4:3 screen gives 1.333, d about 0.110 and a
			// ratio of about 0.784, so a scale of 1 becomes about 0.894.
			float d = 0.03f*(defRate-curRate)*10f;
			deScale = new Vector3(d,d,d);

			transform.localScale = new Vector3((curRate / defRate) * scale.x + deScale.x,
			                                   (curRate / defRate) * scale.y + deScale.y,1f);
		}

	}

}
