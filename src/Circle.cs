/*
 * Shows weapon 0's cooldown as a ring of child sprites. Awake spaces the sprites evenly around a
 * circle and rotates each to match its place. During battle, Update colours the first share green
 * and the rest red by how far the cooldown has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Circle : MonoBehaviour {
	public List<Vector2> dirs;

	protected UISprite[] sprites;

	public float r = 50;
	
	public void Awake() {
		dirs.Clear();
		sprites = gameObject.GetComponentsInChildren<UISprite>();
		int count = sprites.Length;
		for(int i = 0; i < count; ++i) {
			// Starting at π/2 with x negated puts sprite 0 at the top and runs clockwise; four
			// sprites sit top, right, bottom and left, rotated 0, -90, -180 and -270.
			float angle = (float)i / count * 2 * 3.1415927f + 3.1415927f / 2;
			float x = -Mathf.Cos(angle);
			float y = Mathf.Sin(angle);			
			Vector3 euler = sprites[i].transform.localEulerAngles;
			euler.z = -360.0f / count * i;
			sprites[i].transform.localEulerAngles = euler;
			dirs.Add(new Vector2(x, y));
		}
	}

	public void Show(Color color) {
		// Sprite scale follows the radius but stays within 0.8–1.2, so the default r of 50 gives
		// 0.8.
		Vector3 scale = Vector3.one * Mathf.Clamp(r / 100, 0.8f, 1.2f);
		for(int i = 0; i < sprites.Length; ++i)
		{
			sprites[i].color = color;
			sprites[i].transform.localPosition = dirs[i] * r;
			sprites[i].transform.localScale = scale;
		}
	}

	public void SetFillAmount(float fillAmount) {
		// With 12 sprites and fill 0.5, the first 6 turn green and the other 6 red, overriding the
		// colour Show just set.
		int cutAmount = Mathf.FloorToInt(fillAmount * sprites.Length);
		for(int i = 0; i < cutAmount; ++i)
		{
			sprites[i].gameObject.SetActive(true);
			sprites[i].color = Color.green;
		}
		for(int i = cutAmount; i < sprites.Length; ++i)
		{
			sprites[i].gameObject.SetActive(true);
			sprites[i].color = Color.red;
		}
	}

	public void SetRadius(float s) {
		r = Mathf.Clamp(s, 36, 800);
	}

	void Update() {
		if(LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling) {
			if(TankPlayer.instance != null) {
				float amt = 1.0f - TankPlayer.instance.GetWeapon(0).GetCDPercent();
				amt = Mathf.Clamp01(amt);
				if(amt < 1.0f) {
					Show(Color.red);
				}
				else {
					Show(Color.green);
				}

				SetFillAmount(amt);
			}
		}
	}
}
