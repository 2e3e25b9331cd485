using UnityEngine;

/// <summary>
/// Eases the sprite's fill toward fillAmount each frame instead of jumping to it.
/// </summary>
public class UISpriteFill : MonoBehaviour {

	public float fillAmount;

	protected UISprite sprite;

	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite>();
		sprite.fillAmount = 0;
	}
	
	// Update is called once per frame
	void LateUpdate() {
		// The step uses the fixed timestep, not frame time, so the rate is halved when the target
		// frame rate is 60. With a 0.02 step each frame covers 10% of the gap at 60 and 20%
		// otherwise.
		if(Application.targetFrameRate == 60) {
			sprite.fillAmount = Mathf.Lerp(sprite.fillAmount, fillAmount, Time.fixedDeltaTime * 5);
		}else{
			sprite.fillAmount = Mathf.Lerp(sprite.fillAmount, fillAmount, Time.fixedDeltaTime * 10);
		}
	}
}
