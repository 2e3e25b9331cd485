/*
 * VIP shop page: lists every Vip table row, tracks one selection and buys it with gold. It
 * rebuilds on enable and on tank-list update events, and the selection sets the price label and
 * its color.
 */
using UnityEngine;
using System.Collections.Generic;
using DortaLix;

public class ShopVipView : MonoBehaviour
{
    public ShopVipItemView item;
    public UIGrid grid;
    public GameObject buy;

	void Start () 
    {
        item.gameObject.SetActive(false);
        UIEventListener.Get(buy.gameObject).onClick = OnBuyGoldTank;
    }

    public ShopVipItemView currentSelect;

    public UILabel currentPrice;

    public List<ShopVipItemView> items = new List<ShopVipItemView>();

    void OnEnable()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.TankListUpdateRsp, OnRecvNewTank);
        Refresh();
    }


    void OnRecvNewTank(GameEventType e, object[] args)
    {      
        Refresh();
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankListUpdateRsp, OnRecvNewTank);
    }

    void OnBuyGoldTank(GameObject go)
    {
        if (currentSelect != null)
        {
            // UIAlert.UseGold is given the price, with enterGoldBuy as the callback that sends the
            // purchase.
            UIAlert.UseGold(currentSelect.data.Price, enterGoldBuy, null);
        }
    }

    void enterGoldBuy()
    {
        Common.ShowLoading(10);
        // Shows the loading indicator, then sends a buy request carrying the selected row's ID.
        Message.BuyVipReqRsp  req = new Message.BuyVipReqRsp ();
        req.id =(int) currentSelect.data.ID;
        Common.SendNewProto(req);
    }

    void Update () 
    {
	
	}

	void Refresh() 
	{
        List<Transform> children = grid.GetChildList();

        int i = 0;
        items.Clear();

        foreach (KeyValuePair<uint, Table.Vip> pair in Table.Vip.datas)
        {
            ShopVipItemView itemView;
            // Reuses grid children in order, instantiates the template past their end, and hides
            // surplus children below.
            if (i >= children.Count)
            {
                itemView = GameObject.Instantiate(item) as ShopVipItemView;
                Common.AddToParent(itemView.transform, grid.transform);
            }
            else
            {
                itemView = children[i].GetComponent<ShopVipItemView>();
            }
            itemView.data = pair.Value;
            itemView.gameObject.SetActive(true);
            
            itemView.Refresh(pair.Value);
			items.Add(itemView);
			
			UIEventListener.Get(itemView.bg.gameObject).onClick = OnSelectItem;

			++i;
		}
		
		for (int j = i; j < children.Count; j++)
		{
			children[j].gameObject.SetActive(false);
		}
		
		grid.Reposition();
		
		// Always selects the first row after a rebuild.
		OnSelectItem(items[0].GetComponent<ShopVipItemView>().bg.gameObject);
	}
	
	void OnSelectItem(GameObject go)
	{
		int idx = -1;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].bg.gameObject == go)
			{
				idx = i;
				break;
			}
		}
		
		// If go matches no row, the previous selection stays current, but its marker is hidden.
		if (currentSelect != null)
		{
			currentSelect.select.gameObject.SetActive(false);
		}
		
		if (idx != -1)
		{
			currentSelect = items[idx];
			currentSelect.select.gameObject.SetActive(true);
		}
		
        currentPrice.text = currentSelect.data.Price.ToString();
        // Red when the price exceeds the player's gold, such as a price of 300 with 200 gold.
        if (currentSelect.data.Price > DataWrapper.Player.instance.goldNew)
        {
            currentPrice.color = Color.red;
        }
        else
        {
            currentPrice.color = Color.white;
        }
	}
}
