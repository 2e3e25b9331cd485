/*
 * Binds one grid entry for a battle item to its child widgets and shows its icon, its price at the
 * tank's level, and whether it already sits in one of the tank's saved slots. Set must run once
 * before Refresh, because Refresh writes through the widget fields that Set fills.
 */
using UnityEngine;
using Table;

public class BattleItemSelectViewItem : MonoBehaviour
{
    public GameObject select;
    public UISprite icon;
    public UILabel money;
    public GameObject use;
    public Table.BattleItem item;
    public DataWrapper.PlayerTank tank;
    //  当前道具装备的位置
    public int pos = -1;
    //  当前道具是战斗物资还是消耗物资
    public int type = -1;
    //  是否能装备道具
    public bool equiping = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Hides the selection frame and the in-use mark, so a new entry starts unselected and unused.
    /// </summary>
    public void Set(UIObjectMap map)
    {
        select = map.Get("select");
        select.gameObject.SetActive(false);
        icon = map.Get("icon").GetComponent<UISprite>();
        money = map.Get("money").GetComponent<UILabel>();
        use = map.Get("use");
        use.gameObject.SetActive(false);
    }

    /// <summary>
    /// type picks which saved list is searched: 1 reads the cost items and 0 the battle items, and
    /// any other value leaves pos at -1. pos and the in-use mark are reset first, so an entry
    /// reused for another item drops its old slot.
    /// </summary>
    public void Refresh(Table.BattleItem item, DataWrapper.PlayerTank tank, int type)
    {
        icon.spriteName = item.Icon;
        money.text = item.GetBuyPrice((uint)tank.level).ToString();
        this.item = item;
        this.tank = tank;
        this.type = type;
        pos = -1;
        use.gameObject.SetActive(false);
        if (type == 1)
        {
            TankItemInfo info = DataWrapper.Player.instance.battleItems.FindTankCostItems(tank.id);
            if (info != null)
            {
                //  判断
                for (int i = 0; i < info.nums.Count; i++)
                {
                    // The first matching slot wins: for nums [0, 5, 5] and item ID 5, pos becomes
                    // 1.
                    if (info.nums[i] == item.ID)
                    {
                        pos = i;
                        use.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
        else if (type == 0)
        {
            TankItemInfo info = DataWrapper.Player.instance.battleItems.FindTankBattleItems(tank.id);
            if (info != null)
            {
                for (int i = 0; i < info.nums.Count; i++)
                {
                    if (info.nums[i] == item.ID)
                    {
                        pos = i;
                        use.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
    }
}
