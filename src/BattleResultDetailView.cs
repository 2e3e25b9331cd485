/*
 * Shows one player's detailed battle statistics in a panel that hides itself when its background
 * is clicked; Refresh copies fields from a result entry into labels, several of them as
 * "first/second" pairs.
 */
using UnityEngine;
using Struct;
using Message;
public class BattleResultDetailView : MonoBehaviour {
	//开枪
	public UILabel kaiqiang;
	//命中
	public UILabel mingzhong_and_chuantou;
	//伤害
	public UILabel shanghai_and_jihui;
	//助攻
	public UILabel shanghai;
	public UILabel found;
	//成守、成攻
	public UILabel chengshougongji;
	//未遭成
	public UILabel weizhaocheng;
	//穿透
	public UILabel chuantou;

	public UILabel jidizhanlingdefen;
	public UILabel jidifangshoudefen;
	public UILabel licheng;
	public UISprite bg;
	void Start () {
		// Clicking the background sprite deactivates this panel's GameObject.
		UIEventListener.Get (bg.gameObject).onClick = delegate(GameObject go) {
			this.gameObject.SetActive(false);
		};
	}
	
	void Update () {
	
	}
	public void Refresh (BattleResultInfo mine)
	{
		
		// A null entry leaves every label showing its previous text.
		if (mine != null) {
			kaiqiang.text = mine.atkFire.ToString ();
			mingzhong_and_chuantou.text = string.Format ("{0}/{1}", mine.atkHitTarget, mine.atkPenetrate);
			shanghai_and_jihui.text = string.Format ("{0}/{1}", mine.brokenEnemyCount, mine.destroyEnemyCount);
			shanghai.text = string.Format ("{0}/{1}", mine.hurt, mine.helpHurt);
			found.text = mine.found.ToString ();
			chengshougongji.text = mine.defHitSelf.ToString ();
			weizhaocheng.text = mine.defUnHurt.ToString ();
			chuantou.text = mine.defPenetrate.ToString ();
			jidizhanlingdefen.text=mine.atkBasePoint.ToString();
			jidifangshoudefen.text=mine.defBasePoint.ToString();
			// Distance is divided by 1000 and shown with three decimals, so 12345 becomes
			// "12.345".
			licheng.text=string.Format("{0:F3}",mine.walkDistance/1000f);
		}
	}
}
