/*
 * Drives one shell type's row in a loadout screen: the slider and the plus/minus buttons set a
 * target count between 0 and total, and the difference from the owned count is priced as a
 * purchase or a sale. Every change goes through RefreshNum, which caps increases by the space the
 * parent view reports, redraws count and cost, then notifies the view. Refresh must set the row up
 * before it is used.
 */
using UnityEngine;

public class BulletSettingItem : MonoBehaviour {
	public UISprite icon;
	public UILabel bulletName;
	public UILabel chuantou;
	public UILabel shanghai;
	public UIButton sub;
	public UIButton add;
	public UILabel num;
	public UILabel buyText;
	public UISlider slider;
	public GameObject thumb;
	public UIProgressBar bar;
	public UILabel danjia;
	public UILabel zongjia;
	//弹药数量
	public int currentNum = 0;
	/// <summary>
	/// total is the count at the slider's right end; haveNum is the count already owned and is the
	/// baseline for buying or selling.
	/// </summary>
	public int total = 0;
	public int haveNum = 0;
	public int singlePrice=0;
	//金钱数量
	public int money = 0;
	public int dims = 0;

	//货币种类 0是金币 1是钻石
	public int type = 0;

	public int pos = 0;

	/// <summary>
	/// Count asked for by the slider or the buttons; it may exceed currentNum when capacity cuts
	/// the increase.
	/// </summary>
	public int currentSliderNum = 0;

	public GameObject changeType;
	public UISprite[] moneyTypeIcon;
	public BattleItemSelectView view;
	void Awake(){
		UIEventListener.Get (sub.gameObject).onClick = OnSub;
		UIEventListener.Get (add.gameObject).onClick = OnAdd;
		UIEventListener.Get (thumb.gameObject).onPress = OnPressThumb;
		UIEventListener.Get (thumb.gameObject).onClick = OnClickThumb;
		UIEventListener.Get (thumb.gameObject).onDrag = OnDragThumb;
		UIEventListener.Get (slider.gameObject).onDrag = OnDragThumb;
		UIEventListener.Get (slider.gameObject).onClick = OnClickThumb;
		UIEventListener.Get (slider.gameObject).onPress = OnPressThumb;

		slider.onChange.Add(new EventDelegate(delegate {
		}));
	}


	public void ChangeType1(){//钻石
		type = 1;
		foreach (var item in moneyTypeIcon) {
			item.spriteName="1";
		}
		// Diamond cost is the gold price divided by 100 and rounded up: 3 extra shells at 250 give
		// 8.
		dims=(int)Mathf.Ceil((float)(currentNum - haveNum) * (float)singlePrice/100);
		danjia.text = string.Format("{0}*{1}",currentNum - haveNum,(float)singlePrice/100);
		zongjia.text = string.Format("{0}",dims);
		money = 0;
		view.SetDanYao();
	}

	public void ChangeType0(){//金币
		type = 0;
		foreach (var item in moneyTypeIcon) {
			item.spriteName="2";
		}
		money = (currentNum - haveNum) * singlePrice;
		danjia.text = string.Format("{0}*{1}",currentNum - haveNum,singlePrice);
		zongjia.text = string.Format("{0}", money);
		dims =0;
		view.SetDanYao();
	}


	void OnChangeMoneyType(GameObject go){
		if (type == 0) {
			// In gold mode a negative difference (selling) leaves the prices untouched.
			if(currentNum - haveNum < 0){
				return;
			}
			ChangeType0();
		}else {
			ChangeType0();//目前钻石无法购买，所以无法切换到钻石支付
		}
	}


	void OnDestroy(){
		slider.onChange.Clear ();
	}

	void RefreshNum(int sliderNum){
		// Increases are capped by the parent's remaining capacity: slider at 10, current 6 and
		// room for 3 give 9, and the slider snaps back to 9.
		if(sliderNum>currentNum ){
			int diff=sliderNum-currentNum;
			int leftsize=view.CaculateLeftSize();
			int size=leftsize<=diff?leftsize:diff;
			currentNum+=size;
			RefreshSlider(currentNum);
		}else{
			currentNum = sliderNum;
			RefreshSlider(currentNum);
		}

		if (currentNum >= haveNum) {
			buyText.text = Common.Localized("购买");
		}else if (currentNum < haveNum) {
			buyText.text = Common.Localized("出售");
			type=0;
		}
		if (type == 0) {
			// Gold cost is the difference times the unit price and is negative when selling:
			// owning 10 and choosing 7 at 50 gives -150.
			money = (currentNum - haveNum) * singlePrice;
			danjia.text = string.Format("{0}*{1}",currentNum - haveNum,singlePrice);
			zongjia.text = string.Format("{0}", money);
			foreach (var item in moneyTypeIcon) {
				item.spriteName="2";
			}
			dims=0;
		}else{
			dims=(int)Mathf.Ceil((float)(currentNum - haveNum) * (float)singlePrice/100);
			danjia.text = string.Format("{0}*{1}",currentNum - haveNum,(float)singlePrice/100);
			zongjia.text = string.Format("{0}",dims);
			foreach (var item in moneyTypeIcon) {
				item.spriteName="1";
			}
			money=0;
		}
		num.text = currentNum.ToString ();

		view.SetDanYao();
	}
	void OnClickThumb(GameObject go){
		// The slider value is scaled by total and truncated: 0.5 of 30 gives 15.
		currentSliderNum = (int)(total * slider.value);
		RefreshNum(currentSliderNum);
		view.RefreshLimit ();
	}

	void OnDragThumb(GameObject go,Vector2 delta ){
		currentSliderNum =  (int)(total * slider.value);
		RefreshNum(currentSliderNum);
		view.RefreshLimit ();
	}

	void OnPressThumb(GameObject go,bool state ){
		currentSliderNum =  (int)(total * slider.value);
		RefreshNum(currentSliderNum);
		view.RefreshLimit ();
	}

	void OnSub(GameObject go){
		// The buttons step the requested count, clamped to 0..total.
		currentSliderNum--;
		if (currentSliderNum < 0) {
			currentSliderNum = 0;
		}
		RefreshNum(currentSliderNum);
		view.RefreshLimit ();
	}
	void OnAdd(GameObject go){
		currentSliderNum++;
		if (currentSliderNum > total) {
			currentSliderNum = total;
		}
		RefreshNum(currentSliderNum);
		view.RefreshLimit ();
	}

	public void RefreshSlider(int num){
		slider.value = (float)num / (float)total;
	}

	public void Refresh(string name,string chuantou,string att,int bullet,int total,int pos,int price){
		bulletName.text = name;
		this.pos = pos;
		singlePrice=price;
		// Only these four names set an icon and hide the currency switch.
		if (name == "AP") {
			icon.spriteName = "ap1";
			changeType.gameObject.SetActive(false);
		}
		if (name == "APCR") {
			icon.spriteName = "apcr";
			changeType.gameObject.SetActive(false);
		}
		if (name == "HE") {
			icon.spriteName = "he";
			changeType.gameObject.SetActive(false);
		}
		if (name == "HEAT") {
			icon.spriteName = "heat";
			changeType.gameObject.SetActive(false);
		}
		int _chuantou = int.Parse (chuantou);
		// Shows 85% to 125% of the base value, truncated: 200 gives "170 - 250". Both strings must
		// parse as integers.
		this.chuantou.text = string.Format ("{0} - {1}", (int)(_chuantou * 0.85f), (int)(_chuantou * 1.25f));
		_chuantou = int.Parse (att);
		shanghai.text = string.Format ("{0} - {1}", (int)(_chuantou * 0.85f), (int)(_chuantou * 1.25f));
		currentNum = bullet;
		haveNum = bullet;
		type = 0;
		if (type == 1) {
			ChangeType0();
		} else {
			ChangeType0();
		}
		// total must be set before RefreshNum, since RefreshSlider divides by it.
		this.total = total;
		this.currentSliderNum = currentNum;
		RefreshNum (currentNum);
	}

	void Start () {
	
	}
	

	void Update () {
	
	}
}
