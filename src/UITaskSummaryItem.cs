/*
 * Shows one daily task row. UpdateTask fills the name, description and reward icons, then
 * UpdateState sets the progress bar and button for the task state. Depending on the state, clicks
 * open the task detail screen or send a reward claim. The sprite names "2", "1" and "3" stand for
 * coin, gold and exp rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITaskSummaryItem : MonoBehaviour 
{
	public UIGrid grid;
	public GameObject prefab;
	public UILabel taskName;
	public UILabel taskContent;
	public UILabel btnLabel;
	public UISprite btnbg;
	public UISprite completed;
	public UILabel progressLabel;
	public UISprite progress;
	
	protected uint taskID;
	
	string coinSpriteName  = "2";
	string goldSpriteName = "1";
	string expSpriteName = "3";
	
	void Awake () 
	{
	}
	
	/// <summary>
	/// taskID is stored in the static field before the detail scenario loads, because
	/// UITaskDetail.Awake reads it.
	/// </summary>
	void ViewTask(GameObject go)
	{
		UITaskDetail.taskID = taskID;	
		SystemLoader.LoadScenerio(EScenario.taskDetail);
	}
	
	void GetReward(GameObject go)
	{
        Message.DailyTaskListReq req = new Message.DailyTaskListReq();
		req.id = (byte)taskID;
        Common.SendNewProto(req, true, false, 254u);
		// The claim handler is cleared on the item and button background to stop duplicate requests before the reply.
		UIEventListener.Get(btnbg.gameObject).onClick = null;
		UIEventListener.Get(this.gameObject).onClick = null;
	}
	
	void Bind(GameObject go,string spriteName,string num)
	{
		UISprite sprite = go.GetComponent<UISprite>();
		sprite.spriteName = spriteName;
		UILabel label = go.GetComponentInChildren<UILabel>();
		label.text = num;
	}
	
	void UpdateState(Table.TaskDaily data)
	{
		completed.alpha = 0;

		// Progress is skipped when Cvalue is 0, which avoids dividing by zero. In state 0 it shows
		// completed; otherwise it shows full. For example, completed 3 of Cvalue 5 in state 0
		// shows "3/5" and 0.6. In state 1 or 2 it shows "5/5" and 1.
		if(data.Cvalue > 0)
		{
			progressLabel.text = string.Format("{0}/{1}",data.state <= 0 ? data.completed : data.Cvalue,data.Cvalue);
			progress.GetComponent<UIProgressBar>().value = ((float)(data.state <= 0 ? data.completed : data.Cvalue) / (float)data.Cvalue);
		}
		
		switch (data.state)
		{
		case 0://完成度不足
			btnLabel.text = Common.Localized("立即前往");
			UIEventListener.Get(this.gameObject).onClick = ViewTask;
			UIEventListener.Get(btnbg.gameObject).onClick = ViewTask;
			break;
		case 1://可领取奖励
			btnLabel.text = Common.Localized("领取");
			UIEventListener.Get(btnbg.gameObject).onClick = GetReward;
			UIEventListener.Get(this.gameObject).onClick = GetReward;
			break;
		// A finished task shows the completed mark and disables the button, but clicking the row
		// still opens the detail screen.
		case 2://完成
			completed.alpha = 1;
			btnLabel.text = Common.Localized("已完成");
			UIEventListener.Get(this.gameObject).onClick = ViewTask;
			UIEventListener.Get(btnbg.gameObject).onClick = null;
			break;
		}
	}
	
	public void UpdateTask(uint id)
	{
		taskID = id;
		Table.TaskDaily data = Table.TaskDaily.Get(id);
		taskName.text = data.Name;
		taskContent.text = data.Des;	
		// Only rewards above zero are listed, always in the order coin, gold, exp.
		List<KeyValuePair<string, string>>  r = new List<KeyValuePair<string, string>>();
		if(data.Coin > 0)
		{
			r.Add(new KeyValuePair<string,string>(coinSpriteName,""+data.Coin));
		}
		if(data.Gold > 0)
		{
			r.Add(new KeyValuePair<string,string>(goldSpriteName,""+data.Gold));
		}
		if(data.Gexp > 0)
		{
			r.Add(new KeyValuePair<string,string>(expSpriteName,""+data.Gexp));
		}

		Common.SmartGrid(grid,r.Count,prefab);
			
		// Binds no more rows than the grid actually has.
		int count = Mathf.Min(r.Count,grid.transform.childCount);
		for(int i = 0 ; i < count ; i++)
		{
			GameObject go = grid.transform.GetChild(i).gameObject;
			Bind(go,r[i].Key,r[i].Value);
		}
		
		UpdateState(data);	
		grid.Reposition();
	}
	
	/// <summary>
	/// Adds a UICenterOnChild to this item and removes it again after one second.
	/// </summary>
	public void SetFocus()//选中动画效果
	{
		UICenterOnChild child = gameObject.AddComponent<UICenterOnChild>();
		Destroy(child,1);
	}
}
