/*
 * Builds the battle screen and, unless the first-battle guide is active, the pre-war panel and the
 * minimap. Init creates these views, fires an init event and then hides them, and ShowBattleUI
 * later shows or hides the battle UI and minimap together. GenerateBattleUI must run before
 * ShowBattleUI, because ShowBattleUI relies on battleUI being set.
 */
using UnityEngine;

using Table;
using DortaLix;

public class BattleUIManager
{
	public UIBattle battleUI;
	
	public void Init()
	{
		GenerateBattleUI();
		
		if(!SysEnv.firstBattleGuide)
		{
			GenerateMiniMap();
		}

		// In guide mode no minimap is generated here, so this branch logs an error unless a
		// MiniMap instance already exists from elsewhere.
		if(MiniMap.instance != null)
		{
			MiniMap.instance.Show(false);
		}
		else
		{
			Util.LogError("Error create minimap");
		}
        EventManager.Instance.FireEvent(GameEventType.GameLevel_InitBattleUIManager);
        // Hiding after the event makes the battle view start hidden, and this call also resets the
        // joystick and clears the current loader.
        ShowBattleUI(false);
    }
	
	public void GenerateBattleUI()
	{
        
        GameObject obj = UIManager.Instance.CreateUI("UI/UIBattleNew", false);
		ALoader.InitCamera();

		Common.AddToUI(obj);
		
		battleUI = obj.GetComponent<UIBattle>();
		
		//默认隐藏
		obj.SetActive(false);

		if(!SysEnv.firstBattleGuide)
		{
			GameObject preWarGO = UIManager.Instance.CreateUI("UI/Prewar", false);
			Common.AddToUI(preWarGO);
		}
	}
	
	public void ShowBattleUI(bool b)
	{
		Debug.Log("-----------------------------ShowBattleUI "+b);	
		if(battleUI != null)
		{
			battleUI.Show(b);
		}
		else
		{
			Util.LogError("show battle ui null");
		}
		
		if(MiniMap.instance != null)
		{
			MiniMap.instance.Show(b);
		}

        UIJoystick.instance.Reset();

        if (ALoader.current != null)
        {
            ALoader.current.Clear();
        }
    }
	
	//生成小地图
	public void GenerateMiniMap()
	{
		Table.Map map = LevelManagerBase.instance.GetMapData();
		
		// The minimap is built from the current level's map data, with SmallMap passed as a string
		// together with MapSize.
		MiniMap.Create(map.SmallMap.ToString(), map.MapSize);	
	}
}
