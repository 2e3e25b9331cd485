/*
 * Lets the player turn gold into coins at a configured ratio, keeping a pending gold amount and
 * its coin equivalent in step. The amount changes through press handlers that step gold by one or
 * coins by one rate unit, or through the two inputs, whose handlers clamp the typed value between
 * zero and the player's gold and write the matching value into the other input. The exchange
 * button sends only the pending gold count. While enabled, the view resets on the success event
 * and refreshes the balance labels on resource changes.
 */
using UnityEngine;
using DataWrapper;
using DortaLix;
using Message;

/// <summary>
/// 兑换黄金或代币
/// </summary>
public class PlayerChangeCoinView : MonoBehaviour
{
	/// <summary>
	/// The 400 holds only until Awake replaces it with the configured ratio; rate is coins per one
	/// gold, and every conversion multiplies or divides by it.
	/// </summary>
	public int rate=400;
	public UILabel echangeRate;
	public UILabel gold;//兑换的金币
	public UILabel coin;//兑换的代币
	public UIButton goldup;
	public UIButton golddown;
	public UIButton coinup;
	public UIButton coindown;
	/// <summary>
	/// Pending amounts; every handler leaves currentCoin as a whole multiple of rate, equal to
	/// currentGold times rate, and Refresh sets both back to zero.
	/// </summary>
	public int currentGold;
	public int currentCoin;

	public UILabel playerGold;
	public UILabel playerCoin;
	public UIButton exchange;
	public UIInput goldInput;
	public UIInput coinInput;
	void Awake()
	{
		UIEventListener.Get(goldup.gameObject).onPress=OnGoldUp;
		UIEventListener.Get(golddown.gameObject).onPress=OnGoldDown;
		UIEventListener.Get(coinup.gameObject).onPress=OnCoinUp;
		UIEventListener.Get(coindown.gameObject).onPress=OnCoinDown;
		// Read before Refresh and before any handler is wired to input, so the label and every
		// conversion use the configured ratio.
		rate=SystemConfig.Instance.GetIntFromNumber("GoldExchangeCoinRatio");
		echangeRate.text=string.Format("= {0}",rate);
		Refresh();
		UIEventListener.Get(exchange.gameObject).onClick=OnExchange;
		// onChange and onSubmit call the same parser, so typing and pressing enter both
		// re-validate the amount.
		goldInput.onChange.Add(new EventDelegate(OnGoldInput));
		coinInput.onChange.Add(new EventDelegate(OnCoinInput));
		goldInput.onSubmit.Add(new EventDelegate(OnGoldInput));
		coinInput.onSubmit.Add(new EventDelegate(OnCoinInput));
	}
	
	void OnDistroy()
	{
		goldInput.onChange.Clear();
		coinInput.onChange.Clear();
		goldInput.onSubmit.Clear();
		coinInput.onSubmit.Clear();
	}

	/// <summary>
	/// Coins drive the result here and gold is derived by integer division, so the remainder is
	/// dropped: with rate 400, typing 1000 gives g = 2 and coin = 800. A value above goldNew times
	/// rate is clamped to all the player's gold and written back to the field; unparsable text
	/// shows a tip and leaves the pending amounts as they were.
	/// </summary>
	private void OnCoinInput()
	{
		int coin=0;
		if(int.TryParse(coinInput.value,out coin))
		{
			int g=0;
			if(coin<0)
			{
				coin=0;
				g=0;
			}
			else if(coin>DataWrapper.Player.instance.goldNew*rate)
			{
				g=(int)(DataWrapper.Player.instance.goldNew);
				coin=g*rate;
				coinInput.value=coin.ToString();
			}
			else
			{
				g=coin/rate;
				coin =g*rate;//防止小数
			}
			currentCoin=coin;
			currentGold=g;
			goldInput.value=currentGold.ToString();
		}
		else
		{
			UIMessageBox.ShowTip(Common.Localized("数额不正确"));
		}
	}

	/// <summary>
	/// Gold drives the result, so no rounding is needed; coin is gold times rate. With goldNew 5
	/// and rate 400, typing 9 clamps gold to 5, writes 5 back and sets coin to 2000.
	/// </summary>
	private void OnGoldInput()
	{
		int gold=0;
		if(int.TryParse(goldInput.value,out gold))
		{
			int coin=0;
			if(gold<0)
			{
				gold=0;
				coin=0;
			}
			else if(gold>DataWrapper.Player.instance.goldNew)
			{
				gold=(int)(DataWrapper.Player.instance.goldNew);
				coin=gold*rate;
				goldInput.value=gold.ToString();
			}
			else
			{
				coin=gold*rate;
			}
			currentCoin=coin;
			currentGold=gold;
			coinInput.value=coin.ToString();
		}
		else
		{
			UIMessageBox.ShowTip(Common.Localized("数额不正确"));
		}
	}

	/// <summary>
	/// Only currentGold goes to the server; its reply arrives through the handler that fires
	/// PlayerChangeSuccess, which runs Refresh here.
	/// </summary>
	private void OnExchange(GameObject go)
	{
		ExchangeCoinReqRsp msg=new ExchangeCoinReqRsp();
		msg.count=currentGold;
		Common.SendNewProto(msg);
	}

	void OnEnable()
	{
		// Registered on enable and removed on disable with the same methods, so a hidden panel
		// stops reacting to these events.
		Singleton<EventManager>.Instance.Reg(GameEventType.PlayerChangeSuccess,OnPlayerChangeSuccess);
		Singleton<EventManager>.Instance.Reg(GameEventType.ResourceChange, OnResourceChange);
	}

    private void OnResourceChange(GameEventType e, object[] args)
    {
        playerCoin.text = Player.instance.coinNew.ToString();
        playerGold.text = Player.instance.goldNew.ToString();
    }

	private void OnPlayerChangeSuccess(GameEventType e, object[] args)
	{
		Refresh();
	}

	void OnDisable()
	{
		Singleton<EventManager>.Instance.UnReg(GameEventType.PlayerChangeSuccess,OnPlayerChangeSuccess);
		Singleton<EventManager>.Instance.UnReg(GameEventType.ResourceChange, OnResourceChange);
	}
	
	/// <summary>
	/// Press handlers act only on press-down (state true). A coin step of one rate unit moves gold
	/// by exactly one, and RefreshGold recomputes gold from the coin amount.
	/// </summary>
	private void OnCoinDown(GameObject go, bool state)
	{
		if(state)
		{
			if(currentCoin>=rate)
			{
				currentCoin-=rate;
			}
			RefreshGold();
		}
	}

	private void OnCoinUp(GameObject go, bool state)
	{
		if(state)
		{
			// Coins rise only while below what the player's gold can buy, so currentCoin stays at
			// or under goldNew times rate.
			if(currentCoin<DataWrapper.Player.instance.goldNew*rate)
			{
				currentCoin+=rate;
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

	private void OnGoldUp(GameObject go, bool state)
	{
		if(state)
		{
			if(currentGold <DataWrapper.Player.instance.goldNew)
			{
				currentGold++;
			}
			RefreshCoin();
		}
	}

	/// <summary>
	/// RefreshCoin treats gold as the source and RefreshGold treats coins as the source; both
	/// update the labels, not the input fields.
	/// </summary>
	private void RefreshCoin()
	{
		currentCoin=currentGold*rate;
		gold.text=currentGold.ToString();
		coin.text=currentCoin.ToString();
	}
	private void RefreshGold()
	{
		currentGold=currentCoin/rate;
		gold.text=currentGold.ToString();
		coin.text=currentCoin.ToString();
	}
	/// <summary>
	/// Shows the current balances and zeroes the pending amounts; called on wake and after a
	/// successful exchange.
	/// </summary>
	private void Refresh()
	{
		playerCoin.text = Player.instance.coinNew.ToString();
		playerGold.text = Player.instance.goldNew.ToString();
    currentCoin = 0;
    currentGold = 0;
        gold.text = currentGold.ToString();
    coin.text = currentCoin.ToString();
	}

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
