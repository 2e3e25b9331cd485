/*
 * Tank shop page: lists every tank that has a gold cost in the tank tree, highest level first, and
 * shows the price and buy controls for the selected tank. Refresh rebuilds the grid on enable and
 * on tank-list updates and keeps the current selection. OnSelectItem then updates the side panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DortaLix;

public class ShopTankView : MonoBehaviour
{
    public ShopTankItemView item;
    public UIGrid grid;
    public GameObject buy;

	void Start () 
    {
        // The buy and info buttons both open the tank detail view for the selected tank instead of
        // buying here.
        UIEventListener.Get(buy.gameObject).onClick = (GameObject go) =>
            {

                if (currentSelect)
                {
                    UIPlayerBasicProp.OnViewTankDetail(3, (int)currentSelect.tankTree.TankID);
                }
                return;
            };

        UIEventListener.Get(info).onClick = (GameObject go) =>
        {
            if (currentSelect)
            {
                UIPlayerBasicProp.OnViewTankDetail(3, (int)currentSelect.tankTree.TankID);
            }
            return;
        };
    }

    public List<ShopTankItemView> items = new List<ShopTankItemView>();
    public ShopTankItemView currentSelect;
    public UIScrollView scrollView;
    /// <summary>
    /// Static, so the last selected position is shared by all instances and outlives this view.
    /// </summary>
    public static int index = -1;
    public UILabel currentPrice;
    public UILabel tankName;
    public GameObject info;

    void OnEnable()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.TankListUpdateRsp, OnRecvNewTank);
        Refresh();
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankListUpdateRsp, OnRecvNewTank);
    }

    void OnRecvNewTank(GameEventType e, object[] args)
    {
        Refresh();
    }

    void enterGoldBuy()
    {
        uint i = currentSelect.tankTree.TankID;
        // Sends an unlock request for the selected tank's TankID.
        UnLockTankHandler.SendUnLockTankReq(2, i);
    }

    void Update () 
    {
	
	}

	void Refresh() 
	{
        List<Transform> children = grid.GetChildList();

        Dictionary<uint, Table.TankTree> tankTrees = new Dictionary<uint,Table.TankTree>();
        List<Table.Tank> showTankList = new List<Table.Tank>();

        foreach (KeyValuePair<ushort, Table.TankTree> pair in Table.TankTree.datas) 
        {
            // Keeps rows with a positive gold cost whose tank exists in the Tank table; a repeated
            // TankID replaces the earlier tree row, but its tank is added to the list again.
            if (pair.Value.GoldCost > 0 && Table.Tank.datas.ContainsKey(pair.Value.TankID)) 
            {
                if (!tankTrees.ContainsKey(pair.Value.TankID)) 
                {
                    tankTrees.Add(pair.Value.TankID, pair.Value);
                }
                else 
                {
                    tankTrees[pair.Value.TankID] = pair.Value;
                    Debug.LogWarning("duplicate key " + pair.Value.TankID);
                }
                showTankList.Add(Table.Tank.datas[pair.Value.TankID]);
            }
        }

        // Returns 1 when a is not above b, so higher levels come first: levels 3 and 5 sort as 5,
        // 3.
        showTankList.Sort((Table.Tank a, Table.Tank b) =>
            {
                return a.Level <= b.Level ? 1 : -1;
            });

        int i = 0;
        items.Clear();
        foreach (Table.Tank t in showTankList)
        {
            ShopTankItemView itemView;
            // Grid children are reused in order; extra rows instantiate the template, and surplus
            // children are hidden below.
            if (i >= children.Count)
            {
                itemView = GameObject.Instantiate(item) as ShopTankItemView;
                Common.AddToParent(itemView.transform, grid.transform);
            }
            else
            {
                itemView = children[i].GetComponent<ShopTankItemView>();
            }
            itemView.tankTree = tankTrees[t.ID];
            itemView.gameObject.SetActive(true);
            itemView.Refresh(t);
            items.Add(itemView);

            UIEventListener.Get(itemView.bg.gameObject).onClick = OnSelectItem;
            ++i;
        }
		
		for (int j = i; j < children.Count; j++)
		{
			children[j].gameObject.SetActive(false);
		}
		
        grid.Reposition();

        if (items.Count > 0)
        {
            // Reselects the previous choice when there is one, so it survives a rebuild; otherwise
            // the first item is selected.
            OnSelectItem(currentSelect ? currentSelect.bg.gameObject : items[0].bg.gameObject);
        }

        //update scrollview position
        Timer.Instance.Run(new ActionDelayFrame(1, () =>
            {
                // Runs in a delayed action one frame later, after this frame's Reposition, and
                // puts the scroll view back at its start.
                scrollView.SetDragAmount(0, 0, false);
                scrollView.transform.localPosition = new Vector3(0, 0);
            }));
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

        // A go that matches no item changes nothing, including the static index.
        if (idx != -1)
        {
            index = idx;
            if (currentSelect)
            {
                currentSelect.select.gameObject.SetActive(false);
            }

            currentSelect = items[idx];
            currentSelect.select.gameObject.SetActive(true);

            if (currentSelect.isExists)
            {
                buy.SetActive(false);
                currentPrice.gameObject.SetActive(false);
                info.SetActive(false);

            }
            else
            {
                currentPrice.text = currentSelect.tankTree.GoldCost.ToString();
                // The price turns red when the cost exceeds the player's gold: a cost of 1500 with
                // 1000 gold is red, and 1000 with 1000 is white.
                if (currentSelect.tankTree.GoldCost > DataWrapper.Player.instance.goldNew)
                {
                    currentPrice.color = Color.red;
                }
                else
                {
                    currentPrice.color = Color.white;
                }

                tankName.text = Table.Tank.Get(currentSelect.tankTree.TankID).Name;
                buy.SetActive(true);
                currentPrice.gameObject.SetActive(true);
                info.SetActive(true);
            }
        }
	}
}
