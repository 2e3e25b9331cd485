/*
 * Runs a scripted in-battle tutorial. The static side saves progress and picks the tutorial
 * number. A per-battle component holds an ordered list of guide steps and drives tank AIs by hand.
 * Init creates the component, picks the player's AI manager from the player's group and stops both
 * managers from thinking or acting. Start builds the step list, and the first step starts on
 * BattleStart. Each step calls OnStepEnd when done, and Update ticks the registered live AIs and
 * the current step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DortaLix;
using Message;

public class BattleGuideManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; steps reach the running manager through it.
	/// </summary>
	public static BattleGuideManager instance; 
	
	/// <summary>
	/// Set in Init from the player's group and read by GetAI, so Init must run before any step asks
	/// for an AI.
	/// </summary>
	private static TankAIManager playerAIManager;
	private static TankAIManager enemyAIManager;
	
	/// <summary>
	/// AIs ticked by Update in place of their managers, which Init stops from acting; AddActiveAI
	/// ignores duplicates.
	/// </summary>
	protected List<TankAIManager.AIState> activeAIs = new List<TankAIManager.AIState>();
	
	protected List<BattleGuideStep> steps = new List<BattleGuideStep>();
		
	protected GameObject moveArrow;
	
	protected BattleGuideScene guideObjects;
	
	/// <summary>
	/// One past the saved battleGuideFinished value, which defaults to -1, so 0 on first run and 1
	/// after the first tutorial is saved.
	/// </summary>
	protected static int guideID;
	
	protected delegate void GuideCallback(object[] args);
	
	void Awake(){
		instance = this;
	}
	
	public void AddActiveAI(TankAIManager.AIState ai){
		if(activeAIs.Contains(ai) == false){
			activeAIs.Add(ai);
		}
	}
	
	public void RemoveActiveAI(TankAIManager.AIState ai){
		if(activeAIs.Contains(ai)){
			// Movement is stopped here because a removed AI is no longer ticked by Update.
			ai.move.Stop();
			activeAIs.Remove(ai);
		}
	}
	
	static TankAIManager GetAIManager(int i)
	{
		if( i==0 )
		{
			return TankAIManager.manager0;
		}
		else
		{
			return TankAIManager.manager1;
		}
	}
	
	protected BattleGuideStep currentStep{
		get{ return steps[ currentStepID ]; }		
	}
	
	protected GuideLineRenderer guideLine;
	
	protected int currentStepID;	

	/// <summary>
	/// Saves the tutorial just played as finished. It returns true while another tutorial remains.
	/// After tutorial 1 it turns the guide off, marks the UI guide sequence complete and returns
	/// false.
	/// </summary>
	public static bool OnBattleEnd()
	{
		if(SysEnv.battleGuide)
		{
			GamePlayerPrefs.SetInt("battleGuideFinished", guideID, true);
			GamePlayerPrefs.Save();
			if(guideID >= 1){
				SysEnv.battleGuide = false;
				UIGuideManager.SetGuideComplete(UIGuideManager.Type.sequence, 1);
				Common.LogWarning("all battle guide completed ");
				return false;
			}
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public static void LoadBattle()
	{
		guideID = GamePlayerPrefs.GetInt("battleGuideFinished", -1) + 1;
		CustomQuickBattleReq req;
		// Each case requests a custom quick battle for that tutorial; any other ID sends no
		// request.
		switch(guideID)
		{
		case 0:
			req = new CustomQuickBattleReq();
			req.AICount = 1;
			req.battleID = 7;
			req.battleType = 1;
			Common.SendNewProto(req, true, false, 0xFE);
            break;
        case 1:
            req = new CustomQuickBattleReq();
			req.AICount = 2;
			req.battleID = 2;
			req.battleType = 1;
			Common.SendNewProto(req,true,false,0xFE);
			break;
		} 
	}
	
	// Use this for initialization
	void Start () {
		// Registered first so the first step starts on BattleStart; the arrow and guide line start
		// hidden until a step calls ShowGuideLine.
		RegEvents();
		moveArrow = Common.GenerateResource("Guide/MovePoint", ObjectState.State.Normal);
		moveArrow.SetActive(false);
		guideLine = Common.GenerateResource("Guide/GuideLine", ObjectState.State.Normal).GetComponent<GuideLineRenderer>();
		guideLine.gameObject.SetActive(false);
		guideObjects = BattleGuideScene.instance;
		
		InitGuide(guideID);
	}
	
	public void ShowGuideLine(Vector3 targetPos)
	{
		guideLine.gameObject.SetActive(true);
		guideLine.followObj = TankPlayer.instance.transform;
		guideLine.targetPos = targetPos;
		PlaceMoveArrow(targetPos);
	}
	
	public void HideGuideLine()
	{
		guideLine.gameObject.SetActive(false);
		moveArrow.SetActive(false);
	}
	
	protected void OnEvent(GameEventType ev, object[] args)
	{
		switch(ev){
		case GameEventType.BattleStart:
			currentStep.Start();
			break;
		}
	}
	
	void RegEvents()
	{
		Singleton<EventManager>.Instance.Reg(GameEventType.BattleStart, OnEvent);
	}
	
	void UnRegEvents()
	{
		Singleton<EventManager>.Instance.UnReg(GameEventType.BattleStart, OnEvent);
	}
	
	void PlaceMoveArrow(Vector3 pos){
    	moveArrow.SetActive(true);
		// Keeps the target's x and z but drops the marker onto the terrain surface.
		pos.y = Common.GetTerrainHeight(pos);
    	moveArrow.transform.position = pos;
    }
	
	void Update(){
		for(int i = 0; i < activeAIs.Count; i++){
			var ai = activeAIs[i];
			if(ai.tank.IsAlive())
				UpdateAI(ai);
		}
		
		// A step is updated only after its Start has set started, so a step waiting for
		// BattleStart or for the two-frame delay is skipped.
		if(currentStep != null && currentStep.started){
			currentStep.Update();
		}
	}
	
	void OnDestroy(){
		
		// Ending the step unregisters its events; the player view is switched back on in case a
		// step left it off.
		if(currentStep != null){
			currentStep.End();
		}
		
		instance = null;
		
		PlayerViewManagement.actived = true;
		
		UnRegEvents();
	}
	
	public void OnStepEnd()
	{
		// On the last step nothing more happens.
		if(currentStepID + 1 < steps.Count){	
			steps[currentStepID].End();
			currentStepID++;
            StartCoroutine(StartStep());
		}
	}
    
    IEnumerator StartStep()
    {
        // The next step starts two frames later, outside the event callback that ended the
        // previous one.
        yield return null;
        yield return null;
        
        currentStep.Start();
        
    }
    
	void UpdateAI(TankAIManager.AIState ai){
		ai.UpdateTargetAvailable();
		ai.Update();
		ai.move.Update();
		ai.attack.Update();
	}
	
	/// <summary>
	/// Creates the full guide manager when CanGuide allows, else only the simple guide UI. Group
	/// "0" takes manager0 for the player and manager1 for the enemy; any other group takes the
	/// reverse.
	/// </summary>
	public static void Init(){
        //大厅里Init,不会取到Player带来的信息，导致坐标出现问题
		if(CanGuide())
		{
			var go = new GameObject("BattleAIManager");
			
			go.AddComponent<BattleGuideManager>();
			
			if(TankPlayer.instance.GetGroup() == "0")
			{
				playerAIManager = GetAIManager(0);
				enemyAIManager = GetAIManager(1);	
			}
			else
			{
				playerAIManager = GetAIManager(1);
				enemyAIManager = GetAIManager(0);	
			}

			if(playerAIManager != null)
			{
				// With both managers stopped, only AIs placed in activeAIs move, under the steps'
				// control.
				playerAIManager.allowThink = false;
				playerAIManager.allowAction = false;
			}
			
			if(enemyAIManager != null)
			{
				enemyAIManager.allowThink = false;
				enemyAIManager.allowAction = false;
			}

			Common.AddToUI(Common.GenerateResource("UI/Guide/BattleGuide2", ObjectState.State.Normal));
		}
		else if(UIBattleGuideSimple.CanGuide())
		{
			Common.AddToUI(Common.GenerateResource("UI/Guide/BattleGuide2", ObjectState.State.Normal));
			UIBattleGuideSimple.instance.Init();
		}
	}
	
	/// <summary>
	/// 获得一个玩家AI
	/// </summary> 
	/// <param name="player">玩家是我方？</param>
	/// <returns>返回AI</returns>
	public static TankAIManager.AIState GetAI(bool player, int idx)
	{
		TankAIManager aiManager = null;
		if(player){
			aiManager = playerAIManager;
		}else{
			aiManager = enemyAIManager;
		}

		List<TankAIManager.AIState> aiStates = aiManager.aiStates;	
		
		if(idx < aiStates.Count){
			return aiStates[idx];
		}
	
		return null;
	}
	
	public static bool CanGuide()
	{
		if(SysEnv.battleGuide)
		{
			// Also stores guideID; only tutorials 0 and 1 exist, so 2 or more means all are done.
			guideID = GamePlayerPrefs.GetInt("battleGuideFinished", -1) + 1;
			Common.LogWarning("GuideID = " + guideID);
			if(guideID < 2)
				return true;
			else{
				return false;
			}
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// Step constructors run here, and BattleGuideStep1_7 reads an enemy AI in its constructor, so
	/// the managers from Init must already be set. Tutorial 2 and unknown IDs leave the list empty.
	/// </summary>
	protected void InitGuide(int i){
		Common.LogWarning("Init guide = " + i);
		switch(i){
		case 0:
			steps.Add(new BattleGuideStep1_1());
			steps.Add(new BattleGuideStep1_2());
			steps.Add(new BattleGuideStep1_3());
			steps.Add(new BattleGuideStep1_4());
			steps.Add(new BattleGuideStep1_5());
			steps.Add(new BattleGuideStep1_6());
			steps.Add(new BattleGuideStep1_7());
            steps.Add(new BattleGuideStep1_8());
            break;
        case 1:
            steps.Add(new BattleGuideStep2_1());//指引占
            steps.Add(new BattleGuideStep2_2());//战斗
            break;
        case 2:
        	break;
		}
		
		if(steps.Count > 0)
    		currentStepID = 0;
	}
}
