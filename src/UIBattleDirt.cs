/*
 * Keeps a set of dirt textures that start invisible. Each ShowDirt call reuses one of them, gives
 * it a random spin and fades it from full to zero alpha over two to four seconds through its
 * TweenAlpha.
 */
using UnityEngine;

public class UIBattleDirt : MonoBehaviour {
	public UITexture[] dirts;

	public static UIBattleDirt instance;
	void Awake () {
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	void Start()
	{
		for(int i= 0;i< dirts.Length;i++)
		{
			dirts[i].alpha = 0;
		}
	}

	UITexture GetDirt()
	{
		for (int i = 0; i < dirts.Length; i++) {
			if(dirts[i].alpha == 0) return dirts[i];
		}
		// If none is fully faded, the lowest alpha under 1 wins; alphas 0.8 and 0.3 pick the 0.3
		// one. If all are at exactly 1 the result is null, and ShowDirt then does nothing.
		float minSpeed = 1f;
		UITexture dirt = null;
		for (int i = 0; i < dirts.Length; i++) {
			if(dirts[i].alpha < minSpeed)
			{
				minSpeed = dirts[i].alpha;
				dirt = dirts[i];
			}
		}
		return dirt;
	}

	public void ShowDirt()
	{
		UITexture dirt = GetDirt();
		if (dirt == null) return;
		Vector3 v = dirt.transform.localEulerAngles;
		v.z = Random.Range(-180f,180f);
		dirt.transform.localEulerAngles = v;
		TweenAlpha ta = dirt.GetComponent<TweenAlpha>();
		ta.from = 1.0f;
		ta.to = 0.0f;
		ta.duration = Random.Range(2f,4f);
		ta.ResetToBeginning();
		ta.enabled = true;
	}
}
