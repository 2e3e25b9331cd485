/*
 * Caches the sprite on Awake and fills it fully. SetValue and SetColor have empty bodies.
 */
using UnityEngine;

public class UIBlood : MonoBehaviour 
{
	public UISprite sprite;

	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite>();
		sprite.fillAmount = 1f;
	}
	
	public void SetValue(float value)
	{
	}

	public void SetColor(Color c)
	{
	}
}
