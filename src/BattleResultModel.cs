/*
 * Keeps up to 20 battle reports in slot order, each slot saved to its own file keyed by server,
 * user and slot index. LoadBattleResultData must run first: it sizes the slot list to 20 and
 * restores saved reports, and AddResult writes only into those slots. Every change rebuilds
 * resultsList, the non-null reports sorted by time. A new report either becomes showResult and
 * opens the result screen, or, when the player had quit, is queued in showHistoryList for
 * ShowHistory to show as timed notices.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;
using RakNet;
using DortaLix;
using Struct;

public class BattleResultModel{
	// 结算模块支持最大的战报数
	public const int maxResults = 20;
	// 不显示在战报列表内的结果
	private static List<Message.BattleResultRsp> _resultsList = new List<Message.BattleResultRsp>();
	// 取回来的战斗结果
	public static List<Message.BattleResultRsp> resultsList = new List<Message.BattleResultRsp>();
	// 显示战绩
	public static List<Message.BattleResultRsp> showHistoryList = new List<Message.BattleResultRsp>();
	// 需要立即显示的战绩
	public static Message.BattleResultRsp showResult = null;
	public static long showResultFlag = 0;

	private static int writeIndex = 0;	// 战报序号

	/// <summary>
	/// Packs time into the high 32 bits and instanceID into the low 32; time 5 with instance 7
	/// gives 21474836487. Later times give larger keys, which AddResult uses to find the oldest
	/// report.
	/// </summary>
	public static long GetKey(int time,int instanceID){
		return (((long)time)<<32) | instanceID;
	}
	public static long GetKey(Message.BattleResultRsp rsp){
		return GetKey(rsp.time, rsp.instanceID);
	}
	/// <summary>
	/// Each slot index maps to exactly one saved file name, so overwriting a slot replaces its
	/// file.
	/// </summary>
	public static string GetSaveKey(int index){
		return "bk-" + SysEnv.serverID.ToString () + "-" + SysEnv.userID.ToString () + "-"  + index.ToString ();
	}
	/// <summary>
	/// 将战报存储到战报列表内
	/// </summary>
	/// <param name="rsp"></param>
	public void AddResult(Message.BattleResultRsp rsp){
		//每当数据结果对应的index大于前一个存起来的index时，便可以覆盖
		long earliestKey = -1;
		// Prefers the first empty slot; otherwise it picks the slot with the smallest key, that
		// is, the earliest time. With an empty list, as before loading, the report is dropped
		// without being saved or shown.
		int earliestIndex = -1;
		for(int index=0;index<_resultsList.Count;++index){
			if(_resultsList[index] == null){
				earliestIndex = index;
				break;
			}
			if(earliestKey == -1 ||  GetKey(_resultsList[index]) < earliestKey){
				earliestKey = GetKey(_resultsList[index]);
				earliestIndex = index;
			}
		}
		if(earliestIndex == -1){
			return;
		}
		_resultsList [earliestIndex] = rsp;
		string saveKey = GetSaveKey(earliestIndex);
		BitStream bs = new BitStream ();
		bs.Reset ();
		// The leading id is read back in LoadBattleResultData as the message id; the message's
		// header (BaseMessage), which rsp.Serialize writes first, follows it.
		bs.WriteCompressed (6); // msgId
		rsp.Serialize (bs);

		// Write failures are ignored; the report still stays in memory and is shown.
		try {
			byte[] data = bs.GetData ();
			FileUtils.WriteFileInPersistent (saveKey, bs.GetData (), false, 0, data.Length);
		} catch (System.Exception) {
		}
		// isQuite treats a report without the current user as quit, so such a report goes to the
		// history queue.
		if(!isQuite(rsp)){
			showResult=rsp;
			OnShowBattleResult();
		}else{
			showHistoryList.Add(rsp);
			ShowHistory();
		}

		bs.Dispose ();
		genSortList();
	}
	/// <summary>
	/// 加载本地存储的战报
	/// </summary>
	public static void LoadBattleResultData(){
		BitStream bs = new RakNet.BitStream();
		Message.BaseMessage msg = new BaseMessage ();
		// Pads the slot list to exactly maxResults so AddResult always has slots to choose from.
		for (int index = _resultsList.Count; index < maxResults; ++index) {
			_resultsList.Add(null);
		}
		for (int index = 0; index < maxResults; ++index) {
			string saveKey = GetSaveKey (index);
			Message.BattleResultRsp rsp = new Message.BattleResultRsp();
			byte[] data = null;
			try {
				data = FileUtils.ReadFileInPersistent (saveKey, false);
				// Missing or empty files, and files rejected by the id or unserialize checks,
				// leave the slot null.
				if(data == null || data.Length == 0){
					continue;
				}
				bs.Reset();
				bs.ResetReadPointer();
				bs.ResetWritePointer();
				bs.SetData(data);
				// The write offset is counted in bits, so the byte length is multiplied by 8 to
				// let reads reach the whole buffer.
				bs.SetWriteOffset((uint)data.Length*8);

				int id=0;
				if(!bs.ReadCompressed(ref id)){
					continue;
				}
				if(id != Message.Type.ID_BATTLE_RESULT_RSP){
					continue;
				}
				if(!msg.Unserialize(bs)){
					continue;
				}
				if(!rsp.Unserialize(bs)){
					continue;
				}
			} catch (System.Exception e) {
				UnityEngine.Debug.LogError("error: load battle result error:" + e.ToString() + " stack:\n" + e.StackTrace);
			}
			_resultsList[index] = rsp;
		}
		bs.Dispose ();

		genSortList ();
	}
	/// <summary>
	/// 自己是否退出了游戏（退出游戏不显示弹窗）
	/// </summary>
	/// <returns><c>true</c>, if quite was ised, <c>false</c> otherwise.</returns>
	/// <param name="rsp">Rsp.</param>
	public static bool isQuite(Message.BattleResultRsp rsp){
		foreach(var info in rsp.resultInfo){
			if(info.userid == SysEnv.userID){
				return (info as Struct.BattleResultInfo).isQuit;
			}
		}
		return true;
	}

	/// <summary>
	/// 获得排序好的战报列表
	/// </summary>
	public static void genSortList(){
		resultsList.Clear ();
		foreach(var rsp in _resultsList) {
			if (rsp != null) {
				resultsList.Add (rsp);
			}
		}
		resultsList.Sort ((Message.BattleResultRsp a, Message.BattleResultRsp b) => {
			return a.time >= b.time ? 1 : -1;
		});
	}
	
	/// <summary>
	/// 获得一个指定时间和instance的战报
	/// </summary>
	/// <returns>The rsp.</returns>
	/// <param name="key">Key.</param>
	public static Message.BattleResultRsp GetResultRsp(long key){
		foreach(var rsp in _resultsList){
			if(rsp != null && key == GetKey(rsp)){
				return rsp;
			}
		}
		return null;
	}

	public static void ShowHistory(){
		if (showHistoryList.Count == 0) {
			return;
		}
		// Without the player panel the queue is kept, so a later call can still show it.
		if (UIPlayerBasicProp.instance == null)
			return;
				
		foreach(var rsp in showHistoryList){
			if(rsp==null){
				continue;
			}
			GameObject go=Common.GenerateResource ("UI/BattleHistory/UIBattleHistoryItem",ObjectState.State.Normal);
			Common.AddToParent (go.transform, UIPlayerBasicProp.instance.headPosition.transform);
			// Each notice removes itself after 10 seconds; dragging over it toggles its position
			// tween.
			GameObject.Destroy (go,10);
			UIBattleResultHistory.BindResult(go,rsp);
			UIEventListener.Get (go).onDragOver=(obj)=>{
				go.GetComponent<TweenPosition>().Toggle();
			};
		}

		showHistoryList.Clear ();
		
	}

	~BattleResultModel(){
		
	}

	public static void OnShowBattleResult(){
		// If the main UI isn't active, showResult stays pending until a later call finds it
		// active.
		if (UIMain.instance != null && UIMain.instance.gameObject.activeSelf && showResult != null) {
			SystemLoader.LoadScenerio (EScenario.battleResult,new Parameters(showResult));
			showResult = null;
		}
	}

	/// <summary>
	/// Opens the result screen for a stored report by its GetKey value; an unknown key does
	/// nothing.
	/// </summary>
	public static void OnShowBattleResult(long id){
		Message.BattleResultRsp rsp = GetResultRsp (id);
		if (rsp != null) {
			SystemLoader.LoadScenerio (EScenario.battleResult, new Parameters (rsp));
		}
	}
	/// <summary>
	/// Returns the first entry for uid, or null when none matches; FindPlayer does the same.
	/// </summary>
	public Struct.BattleResultInfo FindResultInfo (int uid, Message.BattleResultRsp rsp){
		List<Struct.BattleResultInfo> result = rsp.resultInfo;
		
		
		Struct.BattleResultInfo brr = null;
		foreach (Struct.BattleResultInfo tmp in result) {
			if (tmp.userid == uid) {
				brr = tmp;
				break;
			}
		}
		
		return brr;
	}
	public string FindPlayerName (int uid, Message.BattleResultRsp rsp){
		List<Struct.BattleResultInfo> result = rsp.resultInfo;
		Struct.BattleResultInfo brr = null;
		foreach (Struct.BattleResultInfo tmp in result) {
			if (tmp.userid == uid) {
				brr = tmp;
				break;
			}
		}
		return brr.name.ToString();
	}
	public Struct.BattleResultInfo FindPlayer(int uid, Message.BattleResultRsp rsp){
		List<Struct.BattleResultInfo> result = rsp.resultInfo;
		
		
		Struct.BattleResultInfo brr = null;
		foreach(Struct.BattleResultInfo tmp in result){
			if(tmp.userid == uid){
				brr = tmp;
				break;
			}
		}
		return brr;
	}
}

public class DamageUserInfo{
	public int uid;
	public string name;
	public int tankID;
	public List<DamageInfo> infos;
}

public class DamageInfo{
	public HurtInfoType type;
	public int num;
	public int value;
}
