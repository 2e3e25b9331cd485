/*
 * Holds one damage category slot of the mine result view, and on press passes the slot's type,
 * value and num to a tip placed 50 units above the pressed object.
 */
using UnityEngine;

public class BattleResultMineDamageItemView : MonoBehaviour {
	public UISprite icon;
	public UILabel numText;
	public UISprite numBg;
	public HurtInfoType type;
	public int value,num;

	void Awake () {
	}
	public void OnPressDetail(GameObject go, bool state){
		UITip.ShowDamageTip(type, go.transform, new Vector3(0, 50), value.ToString(), num.ToString(), state);
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
