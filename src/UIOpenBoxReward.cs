/*
 * Shows what a box just opened gave the player. When enabled, it clears the reward grid, turns on
 * a blur on the main camera, and fills the grid from TaskManager's open-box info. When disabled,
 * the blur is turned off. The exit button deactivates the object, which runs that cleanup. Tank,
 * coin and gold entries are cloned from template objects after their labels are set, so each clone
 * carries the shown values.
 */
using UnityEngine;
using DataWrapper;
using UnityStandardAssets.ImageEffects;

public class UIOpenBoxReward : MonoBehaviour 
{

	public GameObject goldgo;
	public GameObject coingo;
	public GameObject tankgo;
	
	public UILabel lblGoldNum;
	public UILabel lblCoinNum;
	public UILabel lblTankName;
	public UITexture sprTankIcon;
	public UISprite sprFlag;
	public UISprite sprLevel;
	public UISprite sprType;
    public UILabel changeTank2Coin;
	 
	public Transform transLight;
	private float rotZ = 0.0f;
	public UIGrid grid;
	public UIGrid gridTemp;
	
	public GameObject btnExit;
	
	private void OnEnable()
	{
		for(int i = grid.transform.childCount - 1 ; i >= 0 ; i--)
		{
			// DestroyImmediate removes the old entries at once, so the later Reposition in the
			// same frame lays out only the new ones.
			DestroyImmediate(grid.transform.GetChild(i).gameObject);
		}
		
		if(Camera.main != null)
		{
			NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = true;
		}
		
		UpdateOpenBoxInfo(TaskManager.GetOpenBoxInfo());
	}
	
	private void OnDisable()
	{
		if(Camera.main != null)
		{
			NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = false;
		}
	}
	
	void Awake () 
	{
		// gridTemp holds the templates and is kept hidden.
		gridTemp.gameObject.SetActive(false);
		UIEventListener.Get(btnExit).onClick = delegate(GameObject go) { gameObject.SetActive(false); };
	}
	
	void UpdateOpenBoxInfo(TaskManager.ContainerOpenBoxInfo rewardInfo)
	{
		Table.ActiveContainer con = Table.ActiveContainer.Get((uint)rewardInfo.id);
		// If no container matches the id, nothing is added and the grid stays empty.
		if (con == null) return;
		if (con.TankID > 0)
		{
			Table.Tank t = Table.Tank.Get(con.TankID);
			if (t != null)
			{
				lblTankName.text = t.Name;
				sprFlag.spriteName = "flag0" + t.GetCountry();
				// Tanks with GType 1 use the "gl"/"gt" sprite prefixes. Other tanks use "lv" plus
				// the level and the bare type number.
				if (t.GType == 1)
				{
					sprLevel.spriteName = "gl" + t.Level;
					sprType.spriteName = "gt" + t.Type;	
				}
				else
				{
					sprType.spriteName = "" + t.Type;
					sprLevel.spriteName = "lv" + t.Level;
				}
				sprTankIcon.mainTexture = Common.LoadResource("TankIcons/" + t.ID, this) as Texture;
			}

            if (rewardInfo.isTankToCoin)
            {
                changeTank2Coin.gameObject.SetActive(true);

                // The coin amount is the tank's GoldPrice times the configured exchange ratio. For
                // example, a price of 100 with a ratio of 10 shows x1000.
                changeTank2Coin.text = string.Format(Common.Localized("已拥有，兑换成银币\r\nx{0}"),Table.Tank.Get(con.TankID).GoldPrice * SystemConfig.Instance.GetIntFromNumber("GoldExchangeCoinRatio"));
            }
            else
            {
                changeTank2Coin.gameObject.SetActive(false);
            }

			// Entries are added in the order tank, coin, gold, and each appears only if its reward
			// is present.
			GameObject go1 = GameObject.Instantiate(tankgo) as GameObject;
			Common.AddToParent(go1.transform,grid.transform);
		}
		
		if (con.Coin > 0)	
		{
			lblCoinNum.text = con.Coin + "";
			
			GameObject go1 = GameObject.Instantiate(coingo) as GameObject;
			Common.AddToParent(go1.transform,grid.transform);	
		}
		
		if (con.Gold > 0)	
		{
			lblGoldNum.text = con.Gold + "";
			
			GameObject go1 = GameObject.Instantiate(goldgo) as GameObject;
			Common.AddToParent(go1.transform,grid.transform);
		}
		
		grid.Reposition();
		
		Debug.Log("dateOpenBoxInfo:" + rewardInfo.type + " ID:" + rewardInfo.id);
	}
}
