/*
 * Base for guide steps that finish on one chosen event. Init stores the hint, the end event and
 * the events to listen for. Start registers those events and shows the hint. The first matching
 * end event unregisters them and tells the manager to move on.
 */
using System.Collections.Generic;
using DortaLix;
using UnityEngine;
    
public class BattleGuideStep : BattleGuideStepBase {
	
	/// <summary>
	/// Makes OnEndEvent report the end only once, even if the end event fires again.
	/// </summary>
	protected bool ended;
	
	protected List<GameEventType> listenEvents = new List<GameEventType>();
	
	public BattleGuideStep(){
	}
	
	/// <summary>
	/// The end event only ends the step if it is also listened for; steps using None end from their
	/// own Update instead.
	/// </summary>
	protected void Init(GameEventType ev, string hint, params GameEventType[] events)
	{
		title = hint;
		endEvent = ev;
		Common.LogWarning("step end event = " + endEvent.ToString());
		
		for(int i = 0; i < events.Length; i++)
		{
			listenEvents.Add(events[i]);
		}
	}
	
	public override void End(){
		if(listenEvents.Count > 0){
			for(int i = 0; i < listenEvents.Count; i++){
				Singleton<EventManager>.Instance.UnReg(listenEvents[i], OnEvent);
			}
		}
	}
	
	public override void Start(){
		if(listenEvents.Count > 0){
			for(int i = 0; i < listenEvents.Count; i++){
				Singleton<EventManager>.Instance.Reg(listenEvents[i], OnEvent);
				Common.LogWarning("step reg = " + listenEvents[i].ToString());
			}
		}
		started = true;
		UIBattleGuideSimple.instance.ShowHint(title, false);
	}
	
	protected override void OnEvent(GameEventType ev, object[] args)
	{		
		if(ev == endEvent){
			OnEndEvent();
		}
	}
	
	protected void OnEndEvent()
	{
		if(!ended){
			ended = true;
			Common.LogWarning("OnEndEvent " + endEvent);
			End();
			BattleGuideManager.instance.OnStepEnd();
		}	
	}
}
