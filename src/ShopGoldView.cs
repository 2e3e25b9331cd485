/*
 * Gold recharge page: fills a grid with one item per Recharge row, tracks one selected item and
 * starts a platform purchase for it. OnEnable and tank-list update events rebuild the grid, and
 * the selection sets the price label.
 */
using UnityEngine;
using System.Collections.Generic;
using DortaLix;

public class ShopGoldView : MonoBehaviour
{
    public ShopGoldItemView item;
    public UIGrid grid;
    public GameObject buy;

    void Start () 
    {
        item.gameObject.SetActive(false);
        UIEventListener.Get(buy.gameObject).onClick = OnBuyGoldTank;
    }

    public ShopGoldItemView currentSelect;

    public UILabel currentPrice;

    public List<ShopGoldItemView> items = new List<ShopGoldItemView>();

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

    /// <summary>
    /// Android uses the Android product ID and iPhone the iOS one; on any other platform the click
    /// does nothing.
    /// </summary>
    void OnBuyGoldTank(GameObject go)
    {
        if (currentSelect != null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                enterGoldBuy(currentSelect.data.IAPIDAndroid);
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                enterGoldBuy(currentSelect.data.IAPIDIOS);
            }
        }
    }

    /// <summary>
    /// Shows the loading indicator, then asks the SDK to pay for the given product ID.
    /// </summary>
    public static void enterGoldBuy(string iapID)
    {
        Common.ShowLoading(10);
        SDKManager.Pay(iapID);
    }

    void Refresh() 
    {
        // Grid children are reused in order, and template copies are created only past their end:
        // with 3 children and 5 rows, 2 are instantiated, and with 6 children the sixth is hidden
        // by the loop below.
        List<Transform> children = grid.GetChildList();
        
        int i = 0;
        items.Clear();

        // Assigned up front because it is passed by ref; GetPriceInfo overwrites it only on a
        // match.
        PriceInfo info;
        info.id = string.Empty;
        info.price = string.Empty;
        info.title = string.Empty;
        foreach (KeyValuePair<uint, Table.Recharge> pair in Table.Recharge.datas)
        {
            ShopGoldItemView itemView;
            if (i >= children.Count)
            {
                itemView = GameObject.Instantiate(item) as ShopGoldItemView;
                Common.AddToParent(itemView.transform, grid.transform);
            }
            else
            {
                itemView = children[i].GetComponent<ShopGoldItemView>();
            }
            itemView.data = pair.Value;
            itemView.gameObject.SetActive(true);
            // Prices are looked up by the iOS ID on every platform; with no cached price, the
            // table Price is shown and the title is left empty.
            if (ShopData.GetPriceInfo(pair.Value.IAPIDIOS, ref info))
            {
                itemView.Refresh(pair.Value, info.price, info.title);
            }
            else
            {
                itemView.Refresh(pair.Value, pair.Value.Price.ToString(), string.Empty);
			}
			items.Add(itemView);
			
			UIEventListener.Get(itemView.bg.gameObject).onClick = OnSelectItem;

			++i;
		}
		
		for (int j = i; j < children.Count; j++)
		{
			children[j].gameObject.SetActive(false);
		}
		
		grid.Reposition();
		
		// Selects the first item after every rebuild, so an earlier choice is not kept.
		OnSelectItem(items[0].GetComponent<ShopGoldItemView>().bg.gameObject);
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
		
		// The old marker is hidden before the match is applied; if go matches no item,
		// currentSelect stays as it was and the label shows its price.
		if (currentSelect != null)
		{
			currentSelect.select.gameObject.SetActive(false);
		}
		
		if (idx != -1)
		{
			currentSelect = items[idx];
			currentSelect.select.gameObject.SetActive(true);
		}
		
		currentPrice.text = currentSelect.price.text;
	}
}
