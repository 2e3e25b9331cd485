/*
 * Battle settings panel with two pairs of exclusive options: auto or manual target lock in
 * SysEnv.AutoTarget_Battle, and distance or HP priority in SysEnv.DistanceFirst_Battle. The chosen
 * option's label is green and the other white. OnEnable reloads the saved settings and recolours
 * the labels; OnDisable saves them, so closing the panel, which deactivates it, stores the
 * choices.
 */
using UnityEngine;

public class UISetting : MonoBehaviour {

	public GameObject Go_AutoLock;

	public GameObject Go_MannualLock;

	public GameObject Go_DistanceFirst;

	public GameObject Go_HPFirst;

	public GameObject Go_CloseBtn;

	private UILabel Lab_AutoLock;

	private UILabel Lab_MannualLock;

	private UILabel Lab_DistanceFirst;

	private UILabel Lab_HPFirst;

	void Awake()
	{
		// Unity runs Awake before OnEnable, so the labels exist by the time OnEnable recolours
		// them.
		InitUI ();
	}

	void InitUI ()
	{
		UIEventListener.Get (Go_AutoLock).onClick += OnClickAutoLock;
		UIEventListener.Get (Go_MannualLock).onClick += OnClickMannulLock;
		UIEventListener.Get (Go_DistanceFirst).onClick += OnClickDistanceFirst;
		UIEventListener.Get (Go_HPFirst).onClick += OnClickHPFirst;
		UIEventListener.Get (Go_CloseBtn).onClick += OnClickClose;

		// Each label is the first UILabel under its button.
		Lab_AutoLock = Go_AutoLock.GetComponentInChildren<UILabel> ();
		Lab_MannualLock = Go_MannualLock.GetComponentInChildren<UILabel> ();
		Lab_DistanceFirst = Go_DistanceFirst.GetComponentInChildren<UILabel> ();
		Lab_HPFirst = Go_HPFirst.GetComponentInChildren<UILabel> ();
	}

	void OnClickClose (GameObject go)
	{
		gameObject.SetActive(false);
	}

	void OnClickAutoLock (GameObject go)
	{
		// Clicking an option that is already selected changes nothing.
		if (SysEnv.AutoTarget_Battle)
		{
			return;
		}
		SysEnv.AutoTarget_Battle = true;
		Lab_AutoLock.color = Color.green;
		Lab_MannualLock.color = Color.white;
	}

	void OnClickMannulLock (GameObject go)
	{
		if (!SysEnv.AutoTarget_Battle)
		{
			return;
		}
		SysEnv.AutoTarget_Battle = false;
		Lab_AutoLock.color = Color.white;
		Lab_MannualLock.color = Color.green;
	}

	void OnClickDistanceFirst (GameObject go)
	{
		if (SysEnv.DistanceFirst_Battle)
		{
			return;
		}
		SysEnv.DistanceFirst_Battle = true;
		Lab_DistanceFirst.color = Color.green;
		Lab_HPFirst.color = Color.white;
	}

	void OnClickHPFirst (GameObject go)
	{
		if (!SysEnv.DistanceFirst_Battle)
		{
			return;
		}
		SysEnv.DistanceFirst_Battle = false;
		Lab_DistanceFirst.color = Color.white;
		Lab_HPFirst.color = Color.green;
	}
	
	void OnEnable () 
	{
		// Loads the settings before the flags below are read.
		SysEnv.GetUserSettingData ();
		if (SysEnv.AutoTarget_Battle)
		{
			Lab_AutoLock.color = Color.green;
			Lab_MannualLock.color = Color.white;
		}
		else
		{
			Lab_AutoLock.color = Color.white;
			Lab_MannualLock.color = Color.green;
		}
		if (SysEnv.DistanceFirst_Battle)
		{
			Lab_DistanceFirst.color = Color.green;
			Lab_HPFirst.color = Color.white;
		}
		else
		{
			Lab_DistanceFirst.color = Color.white;
			Lab_HPFirst.color = Color.green;
		}
	}

	void OnDisable()
	{
		SysEnv.SaveUserSettingData ();
	}

}
