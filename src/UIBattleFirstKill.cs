/*
 * Fills the killer and victim labels, shows the object and hides it again five seconds later
 * through Invoke.
 */
using UnityEngine;

public class UIBattleFirstKill : MonoBehaviour {
	public UILabel killer;
	public UILabel beKilled;

	public void Show(string s1, string s2)
	{
		killer.text = s1;
		beKilled.text = s2;
		this.gameObject.SetActive(true);
		Invoke("Hide", 5);
	}

	void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
