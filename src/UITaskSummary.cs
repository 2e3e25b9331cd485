/*
 * Lists the daily tasks in a grid. Awake builds the grid once and registers for TASK_Update, and
 * OnDestroy unregisters. Updates refresh the existing rows in place. The static focus field
 * selects one task to highlight. It is reset to 0 after the first build, so a focus request
 * applies only once.
 */
using UnityEngine;
using DataWrapper;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class UITaskSummary : MonoBehaviour 
{		
	public UITaskSummaryItem item;
	public UIGrid grid;
	/// <summary>
	/// When not 0, Awake hides and detaches the horizontal scrollbar, and SetTasks calls SetFocus
	/// on the row with this task id.
	/// </summary>
	public static int focus = 0;
	public UIScrollView scoll;
	
	void OnEvent(GameEventType e, params object[] args)
	{
		switch (e)
		{
			case GameEventType.TASK_Update:
				UpdateTasks(TaskManager.GetSortedTasks());
				break;
		}
	}	
	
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
		if(focus != 0)
		{
			scoll.horizontalScrollBar.alpha = 0;
			scoll.horizontalScrollBar = null;
		}
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.TASK_Update, OnEvent);
		SetTasks(TaskManager.GetSortedTasks());		
		focus = 0;
	}
	
	void OnDestroy()
	{
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.TASK_Update, OnEvent);
	}
	
	/// <summary>
	/// Does not resize the grid, so it needs at least tasks.Count rows to exist already from
	/// SetTasks.
	/// </summary>
	public void UpdateTasks(List<Struct.DailyTaskInfo> tasks)
	{
		for(int i = 0 ; i < tasks.Count ; i++)
		{
			Transform tf = grid.GetChild(i);
			UITaskSummaryItem item = tf.GetComponent<UITaskSummaryItem>();			
			item.UpdateTask((uint)tasks[i].id);	
		}
	}

	public void SetTasks(List<Struct.DailyTaskInfo> tasks)
	{
		// Builds or trims rows from the item template so the grid has one row per task.
		Common.SmartGrid(grid,tasks.Count,item.gameObject);
		for(int i = 0 ; i < tasks.Count ; i++)
		{
			Transform tf = grid.GetChild(i);
			UITaskSummaryItem item = tf.GetComponent<UITaskSummaryItem>();			
			item.UpdateTask((uint)tasks[i].id);
			
			if(tasks[i].id == focus)
			{
				item.SetFocus();
			}
		}
	}
}
