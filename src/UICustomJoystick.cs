/*
 * Runs the joystick layout editor. Each time the screen is enabled, the saved positions of the
 * draggable targets are restored. Save writes all seven positions and fires
 * GameSetting_CustomJoystick before leaving. Return leaves without saving, so the next enable
 * reloads the stored layout and drops unsaved drags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class UICustomJoystick : MonoBehaviour 
{
	public GameObject btn_Save;
	public GameObject btn_Return;

	UIBattleSettingTarget[] targets;
	void Awake()
	{
		targets = GetComponentsInChildren<UIBattleSettingTarget>();
		UIEventListener.Get(btn_Save).onClick = OnClickButton;
		UIEventListener.Get(btn_Return).onClick = OnClickButton;
	}

	void OnExit()
	{
		//隐藏自身
		if (UIPlayerBasicProp.instance)
            UIPlayerBasicProp.instance.MoveBack();
		UIBattleSetting.OnExitCustomJoystick();
	}

	void OnClickButton(GameObject go)
	{
		if(go == btn_Save)
		{
			SaveToGamePrefab();
			// The event fires after the new layout is stored, so listeners read the updated
			// positions.
			Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.GameSetting_CustomJoystick);
			OnExit();
		}

		if(go == btn_Return)
		{
			OnExit();
		}
	}

	void OnEnable()
	{
		LoadFromGamePrefab(targets);
	}
	
	/// <summary>
	/// Returns the first target with the given type, or null if none matches.
	/// </summary>
	private UIBattleSettingTarget GetTarget(UIBattleTarget type)
	{
		for(int  i = 0 ; i < targets.Length ; i++)
		{
			if(targets[i].targetType == type)
			{
				return targets[i];				
			}
		}	
		return null;
	}
	
	/// <summary>
	/// Reads "(x, y, z)" entries joined by '|'. The first and last characters of each entry are cut
	/// and the rest is split on commas. For example, "(12.0, -3.5, 0.0)" becomes (12, -3.5, 0). An
	/// empty stored string leaves every position unchanged. Each target takes the entry at the
	/// index of its type's integer value, so the list must hold an entry for every type present.
	/// </summary>
	public static void LoadFromGamePrefab(UIBattleSettingTarget[] targets)
	{
		List<Vector3> poss = new List<Vector3>();
		string sValue = GamePlayerPrefs.GetString("battleUIPos");

		if (sValue != string.Empty)
		{
			string[] tempos = sValue.Split('|');
			foreach (string s in tempos)
			{
				string tempStr = s;
				tempStr = tempStr.Remove(0,1);
				tempStr = tempStr.Remove(tempStr.Length - 1,1);
				
				string[] pos = tempStr.Split(',');

				Vector3 v = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture),float.Parse(pos[1], CultureInfo.InvariantCulture),float.Parse(pos[2], CultureInfo.InvariantCulture));

				poss.Add(v);	
			}
		
			for(int i = 0 ; i < targets.Length ; i++)
			{
				targets[i].transform.localPosition = poss[(int)targets[i].targetType];
			}
		}
	}
	
	private void SaveToGamePrefab()
	{
		string sValue = string.Empty;
	    // Writes one entry per type value 0 to 6, in type order, with '|' only between entries.
	    // This matches the indexing used by LoadFromGamePrefab.
	    for(int i = 0 ; i < 7 ; i++)
		{
			// Positions are written to one decimal, as Vector3.ToString does, so saved positions lose finer precision.
			Vector3 p = GetTarget((UIBattleTarget)i).transform.localPosition;
			sValue += string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", p.x, p.y, p.z);
			if(i < 6)
			{
				sValue += "|";
			}
		}
		GamePlayerPrefs.SetString("battleUIPos",sValue,true);
	}

}
