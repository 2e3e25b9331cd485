/*
 * Fills one row of the battle result team list from a single player's result entry; Refresh is the
 * only entry point and sets every label, marker and background from that entry.
 */
using UnityEngine;

public class BattelResultTeamItemView : MonoBehaviour {
	public UISprite rank_sprite;
	public UILabel rank_Lable;
	public UILabel playerName;
	//坦克名
	public UILabel tankName;
	//反光板选中
	public GameObject self;
	public UILabel kill;
	public UILabel hurt;
	public UILabel exp;
	public UISprite selected;
	public UILabel teamlabel;
	public UISprite bg;
	public Struct.BattleResultInfo battleResultInfo;
	void Start () {
	
	}
	
	void Update () {
	
	}

	internal void Refresh (Struct.BattleResultInfo battleResultInfo, int index,bool win)
	{
		this.battleResultInfo = battleResultInfo;
		rank_Lable.text = (index+1).ToString();
		// index is zero-based, so rank medals appear only on a win and only for ranks 1 to 3;
		// index 2 shows sprite "3", while index 3 hides the sprite.
		if (win && index + 1 < 4) {
			rank_sprite.spriteName = (index + 1).ToString ();
			rank_sprite.gameObject.SetActive (true);
		} else {
			rank_sprite.gameObject.SetActive (false);

		}
		tankName.text=Table.Tank.Get ((uint)battleResultInfo.tankid).Name;
		kill.text = battleResultInfo.destroyEnemyCount.ToString ();
		hurt.text = battleResultInfo.hurt.ToString ();
		exp.text = battleResultInfo.exp.ToString ();
		// A non-empty clan short name is put in brackets before the player name, giving
		// "[ABC]name".
		if(battleResultInfo.clanShortName.GetLength()>0){
			//	成员--【军团名】成员
			playerName.text = string.Format("[{0}]{1}",battleResultInfo.clanShortName.ToString(),battleResultInfo.name.ToString());
		}else{
			playerName.text=battleResultInfo.name.ToString();
		}
		//反光板状态
		self.SetActive (battleResultInfo.userid == SysEnv.userID);
		//	<队伍帮助标记>
		if (battleResultInfo.team > 0) {
			teamlabel.text = battleResultInfo.team.ToString ();
			teamlabel.gameObject.SetActive(true);
		} else {
			teamlabel.gameObject.SetActive(false);
		}
		//战队背景
		bg.spriteName = battleResultInfo.group==1?"bgblue":"bgred";
		selected.gameObject.SetActive (false);
	}
}
