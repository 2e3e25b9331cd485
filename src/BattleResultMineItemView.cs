/*
 * Shows how one opponent was affected by the local player, folding a list of hurt records into six
 * category slots that show totals and are dimmed when empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Struct;
using Message;  
public class BattleResultMineItemView : MonoBehaviour {
	//名字
	public UILabel playerName;
	//坦克名
	public UILabel tankName;
	//6个伤害
	public BattleResultMineDamageItemView[] items;
	
	public List<Color> colors;

	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	internal void Refresh (List<BattleHurtInfo> data, BattleResultRsp result,int[] intArr)
	{
		// All records are taken to concern one defender, looked up from the first record, so data
		// must be non-empty.
		BattleResultInfo findPlayer = DataWrapper.Player.instance.battleResult.FindPlayer (data[0].defUserid, result);
		//名字
		playerName.text = findPlayer.name.ToString ();
		tankName.text = Table.Tank.Get((uint)findPlayer.tankid).Name;
		//6个伤害
		colors = new List<Color>();
		// Saves each slot's starting sprite colour so that empty slots can be dimmed to half of
		// it.
		foreach (var item in items) {
			Color mycolor = item.gameObject.GetComponent<UISprite>().color;
			colors.Add(mycolor);
		}
		for (int i = 0; i < data.Count; i++) {
			int index=-1;
			// Slots: Found 0, HelpHurt 1, base attack or defence 2, Broken 3, Hurt 4, Destroy 5;
			// other types are skipped. Two Hurt records of 120 and 80 leave slot 4 at 200.
			switch ((HurtInfoType)data[i].type) {
			case HurtInfoType.Hurt:
				index = 4;
				break;
			case HurtInfoType.HelpHurt:
				index = 1;
				break;
			case HurtInfoType.Broken:
				index = 3;
				break;
			case HurtInfoType.Destroy:
				index = 5;
				break;
			case HurtInfoType.Found://发现
				index = 0;
				break;
			case HurtInfoType.AtkBase:
			case HurtInfoType.DefBase:
				index=2;
				break;
			case HurtInfoType.None:
				break;
			case HurtInfoType.Assist:
				break;
			case HurtInfoType.Fire:
				break;
			case HurtInfoType.MaxType:
				break;
			default:
				break;
			}
			if(index==-1)
				continue;
			// intArr is the caller's running total and is added to, not reset; slot values also
			// accumulate, so they must start at zero.
			if(index < intArr.Length)
				intArr[index]+=data[i].value;
			items [index].value += data[i].value;
			items[index].type=(HurtInfoType)data[i].type;
		}
		for (int i = 0; i < items.Length; i++) {
			if(items[i].value==0){
				items[i].gameObject.GetComponent<UISprite>().color = colors[i]*0.5f;
				items[i].numText.gameObject.SetActive(false);
			}else{
				//如果伤害值则有按下事件
				UIEventListener.Get (items[i].icon.gameObject).onPress = items [i].OnPressDetail;
				items[i].numText.text = items[i].value.ToString();
				items[i].numText.gameObject.SetActive(true);
			}
		}
	}
}
