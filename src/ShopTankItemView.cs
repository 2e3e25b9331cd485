/*
 * One row in the tank shop grid: shows a tank's name, flag, icon, type and level sprites, and
 * either its gold price or an owned label.
 */
using UnityEngine;
using DortaLix;

public class ShopTankItemView : MonoBehaviour
{
    public UILabel tankname;
    public UISprite flag;
    public UITexture icon;
    public UISprite type;
    public UISprite level;
    public UILabel money;
    public UISprite bg;
    public UISprite select;

    public GameObject moneyIcon;
    public GameObject info;

    public Table.TankTree tankTree;
    public bool isExists;

	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Refresh(Table.Tank tank)
	{
        tankname.text = tank.Name;
        // Sprite names are built from table values: Type 2 gives "gt2" and Level 5 gives "gl5".
        flag.spriteName = "flag0" + tank.GetCountry();
        icon.mainTexture = Common.LoadResource("TankIcons/" + tank.ID.ToString(), this) as Texture;
        type.spriteName = "gt" + tank.Type;
        level.spriteName = "gl" + tank.Level;
        // tankTree must be assigned before this call because the price comes from it; ShopTankView
        // reads isExists to hide the buy controls.
        if (DataWrapper.Player.instance.FindTank((int)tank.ID) == null) {
            moneyIcon.gameObject.SetActive(true);
            money.text = tankTree.GoldCost.ToString();
            isExists = false;
        }
        else
        {
            isExists = true;
            moneyIcon.gameObject.SetActive(false);
            money.text = Common.Localized("已拥有");
        }
        select.gameObject.SetActive(false);
	}

    void OnDestroy()
    {
        // Drops this view from ResManager's users; it is the same object that was passed when the
        // icon was loaded.
        ResManager.RemoveUser(this);
    }
}
