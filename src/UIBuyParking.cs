/*
 * Runs a purchase panel with three parking-purchase options, whose table ids are 1, 2 and 3. Awake
 * binds the clicks, shows the prices and percentages from Table.Parking, and selects the first
 * option. Choosing an option moves the selection marker, copies its price into the cost label and
 * re-checks the player's gold. Pay parses that label and asks UIAlert to confirm, and ConfirmBuy
 * then sends a request with the chosen id. ResourceChange events re-run the gold check while the
 * panel exists.
 */
using UnityEngine;

public class UIBuyParking : UIController
{
	public GameObject selected;
	public GameObject buy1;
	public GameObject buy5;
	public GameObject buy10;
	public UILabel cost1;
	public UILabel cost5;
	public UILabel cost10;
	public UILabel cost;
	public UILabel discount5;
	public UILabel discount10;
	
	public GameObject payBtn;
	
	/// <summary>
	/// Table.Parking id of the chosen option, from 1 to 3. It is set by OnClickSelection and read
	/// by ConfirmBuy.
	/// </summary>
	protected int currentID = 1;
	
	void Awake()
	{
		UIEventListener.Get(buy1).onClick = OnClickSelection;
		UIEventListener.Get(buy5).onClick = OnClickSelection;
		UIEventListener.Get(buy10).onClick = OnClickSelection;
		UIEventListener.Get(payBtn).onClick = OnClickPay;
		
		// Registered here and removed in OnDestroy, so Refresh is not called on a destroyed panel.
		DortaLix.EventManager.Instance.Reg (GameEventType.ResourceChange, OnResourceChange);
		
		BindPrices ();
		
		// Selecting the first option right away fills the cost label, which Refresh and OnClickPay
		// parse.
		OnClickSelection (buy1);
	}
	
	void OnDestroy()
	{
		DortaLix.EventManager.Instance.UnReg (GameEventType.ResourceChange, OnResourceChange);
	}
	
	//---------------------------------------------------------
	void OnResourceChange(GameEventType e, object[] args)
	{
		switch (e) 
		{
		case GameEventType.ResourceChange:
			Refresh ();
			break;
		}
	}

	//---------------------------------------------------------
	void BindPrices()
	{
		cost1.text = Table.Parking.Get (1).Gold.ToString();
		cost5.text = Table.Parking.Get (2).Gold.ToString();
		cost10.text = Table.Parking.Get (3).Gold.ToString();
		
		//基准价格
		int basePrice = (int)Table.Parking.Get (1).Gold * 5;
		int basePrice2 = basePrice * 2;
		
		// The percentage compares the bundle price with buying single units. For example, if id 1
		// costs 10, basePrice is 50, and an id 2 price of 45 gives (45-50)/50*100 = -10, shown as
		// "-10%". An id 3 price of 80 against 100 shows "-20%".
		float rate = ((float)Table.Parking.Get (2).Gold - basePrice) / basePrice * 100;
		discount5.text = string.Format ("{0:F0}%", rate);
		
		rate = ((float)Table.Parking.Get (3).Gold - basePrice2) / basePrice2 * 100;
		discount10.text = string.Format ("{0:F0}%", rate);
	}
	
	//---------------------------------------------------------
	void Refresh()
	{
		// The price is read back from the label's text, so the label must hold a plain unsigned
		// number, as written by BindPrices.
		uint gold = uint.Parse (cost.text);
		// Red marks a price above the player's current gold. A price equal to the gold counts as
		// affordable.
		if(gold > DataWrapper.Player.instance.goldNew)
		{
			cost.color = Color.red;
		}
		else
		{
			cost.color = Color.white;
		}
	}
	
	//---------------------------------------------------------
	void OnClickSelection(GameObject go)
	{
		// The shared selected marker is parented to the option that was clicked, so only one
		// option shows it.
		Common.AddToParent (selected.transform, go.transform);
		if (go == buy1) 
		{
			currentID = 1;
			cost.text = cost1.text;
		}
		
		if (go == buy5) 
		{
			currentID = 2;
			cost.text = cost5.text;
		}
		
		if (go == buy10) 
		{
			currentID = 3;
			cost.text = cost10.text;
		}
		
		Refresh ();
	}

	//---------------------------------------------------------
	void OnClickPay(GameObject go)
	{
		uint gold = 0;
		gold = uint.Parse(cost.text);

		// ConfirmBuy runs only through UIAlert's confirm callback, and no cancel action is passed.
		UIAlert.UseGold (gold, ConfirmBuy, null);
	}
	
	void ConfirmBuy()
	{
		Message.BuyParkingReqRsp msg = new Message.BuyParkingReqRsp ();
		msg.id = currentID;
		
		Common.SendNewProto (msg, true, false, 254u);
	}
}
