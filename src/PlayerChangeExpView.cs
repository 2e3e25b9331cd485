/*
 * Lets the player spend gold to move experience stored on eligible tanks into a global pool, at
 * rate experience per gold. Refresh fills the grid with GType 0 elite tanks and GType 1 tanks that
 * have DevExp above zero, reusing existing children, and sums the DevExp of selected rows into
 * haveExp. That sum caps every amount, together with the player's gold. Amounts change through
 * press handlers or the two inputs, which keep currentGexp equal to currentGold times rate. The
 * exchange sends the gold count plus each selected tank's id and DevExp, and two panels slide
 * between positions with tweens.
 */
using UnityEngine;
using DortaLix;
using System.Collections.Generic;
using DataWrapper;
public class PlayerChangeExpView : MonoBehaviour 
{
    /// <summary>
    /// Holds only until Awake parses the configured value; rate is experience per one gold.
    /// </summary>
    public int rate = 40;
	public UILabel echangeRateExp;
	public UILabel echangeRateGExp;
	public UILabel gold;//兑换的金币
	public UILabel gexp;//兑换的经验
	public UIButton goldup;
	public UIButton golddown;
	public UIButton gexpup;
	public UIButton gexpdown;
    public int currentGold;
    public int currentGexp;
    /// <summary>
    /// Sum of DevExp over selected rows, recomputed only by Refresh; the input and press handlers
    /// clamp experience to it.
    /// </summary>
    public int haveExp;//拥有的经验
    /// <summary>
    /// Rows bound by the last Refresh; OnSelectAll and OnExchange walk this list.
    /// </summary>
    public List<PlayerChangeExpItemView> items = new List<PlayerChangeExpItemView>();


	public UILabel playerGold;
	public UILabel playerGExp;
	public UIButton exchange;
	public UIInput goldInput;
	public UIInput GExpInput;
    public UILabel exp;


    public UIGrid grid;
    public PlayerChangeExpItemView item;
    public UIButton bt_select_all;
    public GameObject bt_select_right;
    public GameObject bt_select_wrong;
    /// <summary>
    /// State of the select-all toggle; individual row clicks do not change it.
    /// </summary>
    public bool select = true;
    public GameObject left;
    public GameObject right;
    public UIButton bt_left;
    public UIButton bt_right;
	void Awake()
	{
        // The template stays hidden; clones made from it in Refresh are shown there with
        // SetActive(true).
        item.gameObject.SetActive(false);
        // int.Parse throws if the configured value is not an integer.
        rate = int.Parse(SystemConfig.Instance["GlobalExpChangeLocalExp"].ToString());
		UIEventListener.Get(goldup.gameObject).onPress=OnGoldUp;
		UIEventListener.Get(golddown.gameObject).onPress=OnGoldDown;
		UIEventListener.Get(gexpup.gameObject).onPress=OnCoinUp;
		UIEventListener.Get(gexpdown.gameObject).onPress=OnCoinDown;
		echangeRateExp.text = string.Format("{0}", rate);
		echangeRateGExp.text = string.Format("= {0}", rate);
		UIEventListener.Get(exchange.gameObject).onClick=OnExchange;
		goldInput.onChange.Add(new EventDelegate(OnGoldInput));
		GExpInput.onChange.Add(new EventDelegate(OnGexpInput));
		goldInput.onSubmit.Add(new EventDelegate(OnGoldInput));
		GExpInput.onSubmit.Add(new EventDelegate(OnGexpInput));
        UIEventListener.Get(bt_select_all.gameObject).onClick = OnSelectAll;    
        UIEventListener.Get(bt_left.gameObject).onClick = OnShowRight;
        UIEventListener.Get(bt_right.gameObject).onClick = OnShowLeft;
        // Both tweens are disabled so they do not run on their own; OnShowLeft then sets the
        // starting arrangement.
        TweenPosition leftPosition = left.gameObject.GetComponent<TweenPosition>();
        leftPosition.enabled = false;
        TweenPosition rightPosition = right.gameObject.GetComponent<TweenPosition>();
        rightPosition.enabled = false;
        bt_left.gameObject.SetActive(false);
        bt_right.gameObject.SetActive(true);
        OnShowLeft(bt_right.gameObject);
	}

    /// <summary>
    /// Plays both tweens forward from their start, hides bt_right at once and shows bt_left after
    /// 0.5 seconds. bt_right is wired to this method and bt_left to OnShowRight, so only one of the
    /// two buttons is visible at a time.
    /// </summary>
    private void OnShowLeft(GameObject go)
    {
        TweenPosition leftPosition = left.gameObject.GetComponent<TweenPosition>();
        leftPosition.PlayForward();
        leftPosition.ResetToBeginning();
        leftPosition.enabled = true;
        TweenPosition rightPosition = right.gameObject.GetComponent<TweenPosition>();
        rightPosition.PlayForward();
        rightPosition.ResetToBeginning();
        rightPosition.enabled = true;
        bt_right.gameObject.SetActive(false);
        Singleton<Timer>.Instance.Run(new ActionDelay(0.5f, () =>
        {
            bt_left.gameObject.SetActive(true);
        }));
    }

    /// <summary>
    /// Mirror of OnShowLeft: tweens play in reverse, bt_left hides and bt_right returns after 0.5
    /// seconds.
    /// </summary>
    private void OnShowRight(GameObject go)
    {
        TweenPosition leftPosition = left.gameObject.GetComponent<TweenPosition>();
        leftPosition.PlayReverse();
        leftPosition.ResetToBeginning();
        leftPosition.enabled = true;
        TweenPosition rightPosition = right.gameObject.GetComponent<TweenPosition>();
        rightPosition.PlayReverse();
        rightPosition.ResetToBeginning();
        rightPosition.enabled = true;
        bt_left.gameObject.SetActive(false);
        Singleton<Timer>.Instance.Run(new ActionDelay(0.5f, () =>
        {
            bt_right.gameObject.SetActive(true);
        }));
    }

    /// <summary>
    /// Forces the flipped flag onto every row, overriding individual choices, then Refresh
    /// recomputes haveExp and zeroes the pending amounts.
    /// </summary>
    private void OnSelectAll(GameObject go)
    {
        select = !select;
        foreach (var item in items)
        {
            item.select = select;
            item.RefreshSelect();
        }
        Refresh();
    }
	void OnDistroy()
	{
		goldInput.onChange.Clear();
		GExpInput.onChange.Clear();
		goldInput.onSubmit.Clear();
		GExpInput.onSubmit.Clear();
	}
	
	/// <summary>
	/// Clamps in order: negative to 0, then above what the player's gold can pay for, then above
	/// haveExp, each time rounded down to a multiple of rate. With rate 40, goldNew 100 and haveExp
	/// 130, typing 200 passes the gold check (200 ≤ 4000), fails the haveExp check, and gives g = 3
	/// and gexp = 120, written back to the field.
	/// </summary>
	private void OnGexpInput()
	{
		int gexp=0;
		if(int.TryParse(GExpInput.value,out gexp))
		{
			int g=0;
			if(gexp<0)
			{
				gexp=0;
				g=0;
			}
			else if(gexp>DataWrapper.Player.instance.goldNew*rate)
			{
				g=(int)(DataWrapper.Player.instance.goldNew);
				gexp=g*rate;
				GExpInput.value=gexp.ToString();
			}
			else if(gexp>haveExp) //拥有的全局经验
			{
				g=haveExp/rate;
				gexp=g*rate;
				GExpInput.value=gexp.ToString();
			}
			else
			{
				g=gexp/rate;
				gexp =g*rate;//防止小数
			}
			gold.text=g.ToString();
			goldInput.value=gold.text;
			currentGexp=gexp;
			currentGold=g;
		}
		else
		{
			UIMessageBox.ShowTip(Common.Localized("数额不正确"));
		}
	}

	/// <summary>
	/// Gold drives the result. A value over the player's gold is clamped to it, and otherwise a
	/// gold amount whose experience exceeds haveExp drops to haveExp / rate. With rate 40 and
	/// haveExp 130, typing 5 gives 200 &gt; 130, so gold becomes 3 and gexp 120.
	/// </summary>
	private void OnGoldInput()
	{
		int gold=0;
		if(int.TryParse(goldInput.value,out gold))
		{
			int gexp=0;
			if(gold<0)
			{
				gold=0;
				gexp=0;
			}
			else if(gold>DataWrapper.Player.instance.goldNew)
			{
				gold=(int)(DataWrapper.Player.instance.goldNew);
				gexp=gold*rate;
			}
			else if(gold*rate>haveExp) //拥有的全局经验
			{
				gold=haveExp/rate;
				gexp=gold*rate;
			}
			else
			{
				gexp=gold*rate;
			}
			this.gold.text=gold.ToString();
			goldInput.value=this.gold.text;
			currentGexp = gexp;
			currentGold =gold;
			GExpInput.value=currentGexp.ToString();
		}
		else
		{
			UIMessageBox.ShowTip(Common.Localized("数额不正确"));
		}
	}

	/// <summary>
	/// Anything below one rate unit is refused and both inputs are reset to 0. Otherwise the
	/// message carries currentGold and, for each selected row, the tank id with its DevExp at send
	/// time.
	/// </summary>
	private void OnExchange(GameObject go)
	{
        if (currentGexp < rate)
        {
            UIMessageBox.ShowTip(string.Format(Common.Localized("经验小于{0}，不足以兑换"), rate));
            GExpInput.value = "0";
            goldInput.value = "0";
            return;
        }
		Message.ExchangenGlobalExpReqRsp msg=new Message.ExchangenGlobalExpReqRsp();
		msg.count=currentGold;
		msg.tank=new List<Struct.KeyValue>();
		foreach (var item in items)
		{
			if(item.select)
			{
				Struct.KeyValue kv=new Struct.KeyValue();
				kv.key=item.tank.id;
				kv.value = item.tank.detail.DevExp;
				msg.tank.Add(kv);
			}
		}
		Common.SendNewProto(msg);
	}

	void OnEnable()
	{
		// Refreshing on every enable rebuilds the list from the player's current tanks each time
		// the panel opens.
		Singleton<EventManager>.Instance.Reg(GameEventType.ExchangenGlobalExpSuccess,OnPlayerChangeSuccess);
        Singleton<EventManager>.Instance.Reg(GameEventType.ResourceChange, OnResourceChange);
        Refresh();
	}

    /// <summary>
    /// Copies the exp label, which holds haveExp from the last Refresh, rather than re-summing the
    /// tanks.
    /// </summary>
    private void OnResourceChange(GameEventType e, object[] args)
    {
        playerGExp.text = exp.text;
        playerGold.text = DataWrapper.Player.instance.goldNew.ToString();
    }

	private void OnPlayerChangeSuccess(GameEventType e, object[] args)
	{
		Refresh();
	}

	void OnDisable()
	{
		Singleton<EventManager>.Instance.UnReg(GameEventType.ExchangenGlobalExpSuccess,OnPlayerChangeSuccess);
		Singleton<EventManager>.Instance.UnReg(GameEventType.ResourceChange, OnResourceChange);
    }
	
	private void OnCoinDown(GameObject go, bool state)
	{
		if(state)
		{
			if(currentGexp>=rate)
			{
				currentGexp-=rate;
			}
			RefreshGold();
		}
	}

	/// <summary>
	/// Steps up one rate unit while under the gold cap, then clamps to the largest multiple of rate
	/// not above haveExp. With rate 40 and haveExp 130, 120 becomes 160 and is pulled back to 120.
	/// </summary>
	private void OnCoinUp(GameObject go, bool state)
	{
		if(state)
		{
			if(currentGexp<DataWrapper.Player.instance.goldNew*rate)
			{
				currentGexp+=rate;
			}
			if(currentGexp>haveExp)
			{
				currentGexp=haveExp/rate*rate;
			}
			RefreshGold();
		}
	}

	private void OnGoldDown(GameObject go, bool state)
	{
		if(state)
		{
			if(currentGold >0)
			{
				currentGold--;
			}
			RefreshCoin();
		}
	}

	/// <summary>
	/// Tries one more gold and applies it only if its experience is strictly below haveExp. With
	/// rate 40 and haveExp 120, gold stops at 2, since 3 × 40 is not below 120.
	/// </summary>
	private void OnGoldUp(GameObject go, bool state)
	{
		if(state)
		{
            int g = currentGold;
			if(currentGold <DataWrapper.Player.instance.goldNew)
			{
                g++;
			}
            int exp = g * rate;
            if (exp < haveExp) //已经选择了tank的经验
            {
                currentGold = g;
                RefreshCoin();
            }
		}
	}

	/// <summary>
	/// RefreshCoin derives experience from gold and RefreshGold derives gold from experience; both
	/// update the labels only.
	/// </summary>
	private void RefreshCoin()
	{
		currentGexp=currentGold*rate;
		gold.text=currentGold.ToString();
		gexp.text=currentGexp.ToString();
	}
	private void RefreshGold()
	{
		currentGold=currentGexp/rate;
		gold.text=currentGold.ToString();
		gexp.text=currentGexp.ToString();
	}
	
	/// <summary>
	/// Reuses grid children by index, clones the template when more rows are needed and hides
	/// children left over past the list's end. It then zeroes the pending amounts and shows haveExp
	/// as both the available and the pool total.
	/// </summary>
	public void Refresh()
	{
        haveExp = 0;
        items.Clear();
        // Captured before any cloning, so the hide loop below covers only children that existed
        // before this call.
        var children = grid.GetChildList();
        List<PlayerTank> list = new List<PlayerTank>();
        foreach (var item in Player.instance.tanks)
        {
            // A tank matches at most one of the two checks, since GType cannot be both 0 and 1, so
            // it is listed at most once.
            if (item.data.GType == 0 && item.isElite() && item.detail.DevExp > 0)
            {
                list.Add(item);
            }
            if (item.data.GType == 1 && item.detail.DevExp > 0)
            {
                list.Add(item);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            PlayerChangeExpItemView view=null;
            if (i >= children.Count)
            {
                view = GameObject.Instantiate(item) as PlayerChangeExpItemView;
                Common.AddToParent(view.transform, grid.transform);
            }
            else
            {
                view = children[i].GetComponent<PlayerChangeExpItemView>();
            }
            items.Add(view);
            view.view = this;
            view.Refresh(list[i]);
            view.gameObject.SetActive(true);
            // Only selected rows add to haveExp; reused rows keep their earlier flag, and clones
            // copy the template's flag.
            if (view.select)
            {
                haveExp += list[i].detail.DevExp;
            }
        }
        for (int i = list.Count; i < children.Count; i++)
        {
            children[i].gameObject.SetActive(false);
        }
        grid.Reposition();

		playerGold.text = Player.instance.goldNew.ToString();
        currentGexp = 0;
        currentGold = 0;
		gold.text=currentGold.ToString();
		gexp.text=currentGexp.ToString();
        exp.text = haveExp.ToString();
		playerGExp.text = exp.text;

        // Syncs the select-all indicator with the shared flag.
        bt_select_right.SetActive(select);
        bt_select_wrong.SetActive(!select);
        
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
