/*
 * Shows the details of one daily task and the player's own tanks that count toward it. Clicking a
 * tank starts a battle with it. The static taskID must be set before this screen loads, because
 * Awake reads it. Clicking the tank that is already selected goes straight to battle. Any other
 * tank first sends a change-tank request, and the battle starts from the success event handler.
 * The main camera is blurred while the screen is enabled.
 */
using UnityEngine;
using DataWrapper;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class UITaskDetail : MonoBehaviour 
{	
	/// <summary>
	/// Written by UITaskSummaryItem.ViewTask before this screen is loaded.
	/// </summary>
	public static uint taskID;
	public UIScrollView scroll;
	public UILabel tankHeader;
	public UIGrid tankGridw;
	public UITaskSummaryItem taskInfo;
		
	string coinSpriteName  = "2";
	string goldSpriteName = "1";
	string expSpriteName = "3";
	
	private void OnEnable()
	{
		if(Camera.main != null)
		{
			NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = true;
		}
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
		instance = this;
		taskInfo.UpdateTask(taskID);
		BindTanks();
	}

	void BindTanks()
	{
		List<Table.Tank> tanks = new List<Table.Tank>();
		List<Table.Tank> playertanks = new List<Table.Tank>();
		foreach(uint id in Table.Tank.datas.Keys)
		{
			List<uint> ts = TaskManager.GetTasks(id, false);
			if(ts.Contains(taskID))
			{
				 Table.Tank tank = Table.Tank.Get(id);
				 tanks.Add(tank);
			}
		}
		// Only tanks the player owns whose task list contains taskID are shown. If there are none,
		// the grid and header are not filled.
		foreach(DataWrapper.PlayerTank playertank in DataWrapper.Player.instance.tanks)
		{
			List<uint> ts = TaskManager.GetTasks((uint)playertank.id, true);
			if(ts != null && ts.Contains(taskID))
			{
				 Table.Tank tank = Table.Tank.Get((uint)playertank.id);
				 playertanks.Add(tank);
			}
		}
		if(playertanks.Count > 0)
		{
			// Orders tanks by level, highest first.
			playertanks.Sort((a, b) => a.Level > b.Level ? -1 : 1);
			tankHeader.text = Common.Localized("可用坦克") + string.Format("([00FF00FF]{0}[-])",playertanks.Count);
			// SmartGrid sizes the grid to the tank count, using the first child as the template.
			Common.SmartGrid(tankGridw,playertanks.Count,tankGridw.transform.GetChild(0).gameObject);
			for(int i = 0 ; i < playertanks.Count ; i++)
			{
				GameObject go = tankGridw.transform.GetChild(i).gameObject;
				// SetData renames the item to the tank ID, which OnClickTank later parses back.
				go.GetComponent<UITaskDetailItem>().SetData(playertanks[i]);	
				UIEventListener.Get(go).onClick = OnClickTank;
			}
		}
	}
	
	void OnClickTank(GameObject go)
	{
		int id = int.Parse(go.name);
		if(id == DataWrapper.Player.instance.currentSelectedTank.id)
		{
			GoBattle();
			return;	
		}
		DataWrapper.PlayerTank tankdata = DataWrapper.Player.instance.teamGroup.getTankData(id);
		if(tankdata != null)
		{
            Message.ChangeBattleTankReq req = new Message.ChangeBattleTankReq();
			req.id = id;
            Common.SendNewProto(req, true, false, 254u);
			Common.ShowLoading(10f);
			// The handler is removed after a success event with one argument, or when this screen
			// is destroyed.
			Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.ChangeSelectBattleTankSuccess,OnPlayerChangeBattleTankSucess);	
		}
	}
	
	/// <summary>
	/// If bullets are not ready, it returns to the main scenario with a tip. Otherwise, tanks below
	/// level 4 get a custom quick battle with 7 AI and a battle id from 1 to 11, since Random.Range
	/// excludes the upper int bound. Tanks of level 4 and up request a normal quick match.
	/// </summary>
	void GoBattle()
	{
		if(!DataWrapper.Player.instance.currentSelectedTank.IsBulletReady())
		{
			SystemLoader.LoadScenerio(EScenario.main);
			UIMessageBox.ShowTip(Common.Localized("子弹不足，请补充弹药"));
			return;
		}
		
		if(DataWrapper.Player.instance.currentSelectedTank.data.Level < 4)
		{
            Message.CustomQuickBattleReq req = new Message.CustomQuickBattleReq();
			req.AICount = 7;
			req.battleID = Random.Range(1,12);
			req.battleType = 1;
            Common.SendNewProto(req, true, false, 254u);
            Common.ShowLoading(10f);
		}
		else
		{
            Message.QuickMatchReq req = new Message.QuickMatchReq();
		    Common.SendNewProto(req, true, false, 254u);
			Common.ShowLoading(10f);
		}
	}

	/// <summary>
	/// Acts only on the success event carrying exactly one argument, the new tank id. That tank
	/// becomes the current selection before the battle request.
	/// </summary>
	void OnPlayerChangeBattleTankSucess(GameEventType e,params object[] args)
	{
		if(e == GameEventType.ChangeSelectBattleTankSuccess)
		{
			if(args != null && args.Length == 1)
			{
				int id = (int)args[0];
				DataWrapper.PlayerTank data = 
					DataWrapper.Player.instance.teamGroup.getTankData(id);
				
				DataWrapper.Player.instance.currentSelectedTank = data;
				Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.ChangeSelectBattleTankSuccess,OnPlayerChangeBattleTankSucess);
				GoBattle();
			}
		}
	}

	private void OnDestroy()
	{
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.ChangeSelectBattleTankSuccess,OnPlayerChangeBattleTankSucess);
	}

	/// <summary>
	/// Set in Awake to the latest instance created.
	/// </summary>
	public static UITaskDetail instance = null;
}
