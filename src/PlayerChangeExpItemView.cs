/*
 * Shows one tank row in the experience exchange list: icon, name, current DevExp, level and type
 * sprites, and a tick or cross for whether its experience is counted. Clicking the row's button
 * flips select and calls the owning view's Refresh, which rebinds every row and recounts the
 * selected experience.
 */
using UnityEngine;
using DataWrapper;
using Table;
using System;

public class PlayerChangeExpItemView : MonoBehaviour
{
	public UIButton bt_select;
	public GameObject right;
	public GameObject wrong;
	public UITexture icon;
	public UILabel tankName;
	
	public UISprite normalLevel;
	public UISprite normalModel;
	
	public PlayerTank tank;
    public UILabel currentExp;
    public PlayerChangeExpView view;
    /// <summary>
    /// Starts true, so a new row counts toward the total until clicked; a reused row keeps its
    /// earlier value.
    /// </summary>
    public bool select = true;
	void Start () 
	{
        UIEventListener.Get(bt_select.gameObject).onClick = OnSelectTank;
	}

    public  void RefreshSelect()
    {
        right.SetActive(select);
        wrong.SetActive(!select);
    }


    /// <summary>
    /// The owning view's Refresh runs first, so the experience total already reflects the new flag.
    /// </summary>
    private void OnSelectTank(GameObject go)
    {
        select = !select;
        view.Refresh();
        RefreshSelect();
    }
    	
	void Update () 
	{
	
	}
	
	public  void Refresh(PlayerTank tank)
	{
		this.tank=tank;
		Tank data=tank.data;
		icon.mainTexture=Common.LoadResource("TankIcons/"+data.ID,this) as Texture;
		tankName.text=data.Name;
        currentExp.text = tank.detail.DevExp.ToString() ;
		// GType 0 uses the nt/lv sprite names and a white name; other types use gt/gl names and a
		// fixed yellow-orange name colour.
		if(data.GType==0)
		{
			normalModel.spriteName=data.Type.ToString();
			normalLevel.spriteName="lv"+data.Level;
			tankName.color=Color.white;
			
			if(tank.isElite())
			{
				normalModel.spriteName="nt"+data.Type;	
			}
			else
			{
				normalModel.spriteName="nt"+data.Type;
			}
		}
		else
		{
			normalModel.spriteName="gt"+data.Type;
			normalLevel.spriteName="gl"+data.Level;
			tankName.color=new Color32(0xff,0xc6,0x35,0xff);
		}
		RefreshSelect();
	}
	
	void OnDestroy()
	{
		// Releases the icon loaded in Refresh with this component as its user.
		ResManager.RemoveUser(this);
	}
}
