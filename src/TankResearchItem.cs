/*
 * Draws one tank card in the research tree from its Tank, TankTree and optional PlayerTank data,
 * which must be assigned before updateData runs. updateData switches between gold and normal
 * sprites. It also switches between an owned display with development experience and an unowned
 * one showing the research cost. Clicks open the tank detail, and starting a drag on dragObj
 * clears tankResearch.needMove.
 */
using UnityEngine;
using Table; 
using DataWrapper;

public class TankResearchItem : MonoBehaviour , IGuide{
	public GameObject dragObj;

	public TankTree m_curTankTreeData;
	public Tank m_curTankData;
	public DataWrapper.PlayerTank playerTankData;
	public UISprite tankType;
	public UISprite tankLevel;
	public UITexture tankIcon;
	public UILabel tankName;
	public UILabel expCost;
	public UISprite costSprite;
	public UISprite mormalbg;
	public UISprite goldbg;
	public GameObject havego;
	public UILabel devExp;


	[HideInInspector]
	public GameObject m_objUnLockEffect;

	// 左侧列表中的Item元素
	[HideInInspector]
	public TankResearch tankResearch;

	// 载入Prefab
	[HideInInspector]
	public UIGrid father;
	[HideInInspector]
	public int classType;

	void Awake()
	{
	}

	void OnEnable()
	{
		
	}
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(this.gameObject).onClick = OnSelectTank;
		UIEventListener.Get(dragObj).onDragStart = delegate(GameObject go){
			if(tankResearch)
				tankResearch.needMove = false;
		};
	}

	void OnDestroy()
	{
		ResManager.RemoveUser (this);
	}

	public void updateData()
	{
		// Every part is activated first and the branches below hide what does not apply, so
		// visibility left by an earlier call does not carry over.
		expCost.gameObject.SetActive(true);
		mormalbg.gameObject.SetActive(true);
		goldbg.gameObject.SetActive(true);
		havego.gameObject.SetActive(true);
		devExp.gameObject.SetActive(true);
		bool isGold = m_curTankData.GType == 1;
		tankName.text = m_curTankData.Name;
		if(isGold)
		{
			tankType.spriteName = "gt" + m_curTankData.Type.ToString();
			tankLevel.spriteName = "gl" + m_curTankData.Level.ToString();
		}
		else
		{
			tankLevel.spriteName = "lv" + m_curTankData.Level;
			// Elite status needs owned-tank data; with no PlayerTank, the plain type sprite is
			// used.
			if (playerTankData != null && playerTankData.isElite() )
			{
				tankType.spriteName = "nt" + m_curTankData.Type;
			}
			else
			{
				tankType.spriteName = m_curTankData.Type.ToString();
			}
		}

		tankIcon.mainTexture = Common.LoadResource("TankIcons/" + m_curTankData.ID.ToString(),tankIcon) as Texture;
		expCost.gameObject.SetActive(!isExits());
		havego.gameObject.SetActive(isExits());
		// An owned tank shows its DevExp and, unless gold, hides the gold background. An unowned
		// one shows the gold cost with sprite "1" for gold tanks, or the experience cost with
		// sprite "3_1".
		if(isExits())
		{
			devExp.gameObject.SetActive(true);
			devExp.text = playerTankData.detail.DevExp.ToString();
			if(isGold)
			{}
			else
			{
				goldbg.gameObject.SetActive(false);
			}
		}
		else
		{
			devExp.gameObject.SetActive(false);
			if(isGold)
			{
				expCost.text = m_curTankTreeData.GoldCost.ToString();
				costSprite.spriteName = "1";
			}
			else
			{
				
				bool isunlock = DataWrapper.Player.instance.tankResearch.isUnLock(m_curTankData.ID);
				if(!isunlock)
				{
					isunlock = DataWrapper.Player.instance.tankResearch.IsFrontTankFinish(this.m_curTankTreeData);
				}
				goldbg.gameObject.SetActive(false);
				expCost.text = m_curTankTreeData.ExpCost.ToString();
				costSprite.spriteName = "3_1";
			}
		}
	}
	
	// 显示选择那个Tank
	public void OnSelectTank(GameObject obj)
	{
		UIPlayerBasicProp.OnViewTankDetail (2, (int)m_curTankData.ID);
	}

	/// <summary>
	/// 显示ui解锁效果
	/// </summary>
	public void showUnLockAnimation()
	{
		// Runs only when an effect object is already set: that object is destroyed, and a fresh
		// effect is spawned at the card's origin at unit scale and removed after one second.
		if(m_objUnLockEffect!=null)
		{
			Object.Destroy(m_objUnLockEffect);
			GameObject effect = Common.GenerateResource("Effect/new/ui_warehouseitem_01",ObjectState.State.Normal);
			effect.transform.parent = this.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			effect.SetActive(true);
			Object.Destroy(effect,1f);
		}
	}

	/// <summary>
	/// 是否丢失经验已完成所有坦克的完成
	/// </summary>
	/// <returns><c>true</c>, 经验已经完成, <c>false</c> 经验没有完成.</returns>
	public bool isEnoughExp()
	{
		return DataWrapper.Player.instance.tankResearch.isEnoughExp(this.m_curTankTreeData);
	}

	public bool isExits()
	{
		// A card counts as owned only when player data is present and its have flag is set.
		return this.playerTankData != null && playerTankData.have;
	}

	public bool OnGuide(string param)
	{
		bool res = true;
		// Without tank data no guide step matches. "light", "mid" and "heavy" match types 1, 2 and
		// 3, "buy" defers to IsFrontTankFinish for this card's tree entry, and any other parameter
		// matches.
		if(m_curTankData == null)
		{
			return false;
		}
		switch(param)
		{
		case "light":
			res = m_curTankData.Type == 1;
			break;
		case "mid":
			res = m_curTankData.Type == 2;
			break;
		case "heavy":
			res = m_curTankData.Type == 3;
			break;
		case "buy":
			res =  DataWrapper.Player.instance.tankResearch.IsFrontTankFinish(m_curTankTreeData);
			break;
		}
		return res;
	}
}
