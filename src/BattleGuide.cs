/*
 * Runs a scripted tutorial battle offline, building the battle data and response messages locally
 * instead of receiving them. Load builds a BattleFieldInfoRsp for the player and three AI tanks
 * from table data and hands it to BattleServerInfoHandle. Init expects those AI players to exist
 * in BattlePlayerManager; it places them at named scene markers and queues the step objects.
 * RunNext advances through the steps in queue order, and Update forwards each frame to whichever
 * step is active. The Call* and Make* helpers build response messages for the Message.Proto
 * delegates, and UnReg resets the step state so Init can run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Table;
using Struct;
using Message;

public class BattleGuide
{
	/// <summary>
	/// Table ID used for the player's tank in Load.
	/// </summary>
	public static uint playerTankID = 51080;
	/// <summary>
	/// Steps in the order AddStep received them; RunNext plays them by index.
	/// </summary>
	protected static List<BattleGuideStepBase> steps = new List<BattleGuideStepBase>();
	/// <summary>
	/// Step that receives Update and item events; it is null before the first step, during the
	/// pause between steps and after the last step ends.
	/// </summary>
	public static BattleGuideStepBase currentStep;
	protected static TankBase playerTank = null;
	/// <summary>
	/// Index of the active step; -1 means RunNext has not started the guide yet, and it reaches
	/// steps.Count once the last step has ended.
	/// </summary>
	protected static int stepIdx = -1;
	public static List<Struct.BattleItem> battleItems = new List<Struct.BattleItem>();
	public static bool openInput = false;
	
	/// <summary>
	/// Uids given to the three AI tanks in Load and used again in Init to find and place them.
	/// </summary>
	public static int ai1ID = 100;
	public static int ai2ID = 101;
	public static int ai3ID = 102;
	
	/// <summary>
	/// Shared result buffer for the Physics.Linecast in PlayerFire.
	/// </summary>
	private static RaycastHit hit;
	
	public static Dictionary<string,Message.BattleAttackRsp> bulletsAttackInfs = new Dictionary<string, BattleAttackRsp>();
	public static void AddBulletAttack(uint uid,int bulletOrder,Message.BattleAttackRsp bullet)
	{
		// The key joins the two numbers with an underscore, e.g. uid 100 and order 3 give "100_3";
		// a second call with the same pair replaces the stored response.
		string key = uid.ToString()+"_"+bulletOrder.ToString();
		if(bulletsAttackInfs.ContainsKey(key))
			bulletsAttackInfs[key] = bullet;
		else
			bulletsAttackInfs.Add(key,bullet);
	}
	
	//战斗道具
	public static void OnUseBattleItem(int idx)
	{
		// Ignored while no step is active, such as during the pause between steps.
		if(currentStep != null)
			currentStep.OnUseBattleItem(idx);
	}
	
	public static void PlayerFire(uint uid,  int bulletOrder)
	{
		// Aims along the forward axis of the gun dummy: the target starts 2000 units out and is
		// pulled back to the first hit on attackLayer, so the bullet is created toward whatever
		// blocks the line first.
		TankBase tank = BattlePlayerManager.GetPlayer(uid).playerTank;
		Vector3 firePos = tank.GetDummy("d_paoguan").position;
		Vector3 targetPos = firePos + tank.GetDummy("d_paoguan").forward.normalized * 2000f;
		if(Physics.Linecast(firePos,targetPos,out hit,LevelManagerBase.attackLayer))
		{
			targetPos = hit.point;
		}
		TankFactory.CreateBullet(tank,1,bulletOrder,targetPos,300f);
	}
	
	//当砸中道具
	public static void CallBattleItemRsp(List<Struct.BattleItem> items)
	{
		// Replaces the local player's item list with the given one, then hands the same list to
		// the use-item response delegate.
		BattlePlayer.self.pro.items = items;
		Message.BattleUseItemRsp rsq = new Message.BattleUseItemRsp();
		rsq.items = items;
		Message.Proto.delegate_BattleUseItemRsp(rsq);
	}
	
	/// <summary>
	/// Fills both records from the tank table row and its component rows. Each component field may
	/// hold several IDs separated by '|' and only the first is used, e.g. "301|302" gives 301.
	/// Several pro values are scaled by 100 from the table, so a body Hp of 50 gives pro.Hp 5000
	/// while basic.Hp stays 50.
	/// </summary>
	public static void GeneratePlayerData(uint tankID,int uid,out Struct.BattleRoomPlayerInfo basic,out Struct.BattleRoomPlayerPro pro,int group = 0)
	{
		Table.Tank tank = Table.Tank.Get(tankID);
		basic = new BattleRoomPlayerInfo();
		pro = new BattleRoomPlayerPro(); 
		pro.items = new List<Struct.BattleItem>();
		basic.tankID = (int)tankID;
		basic.group = (byte)group;
		Table.TankComponentBody body = Table.TankComponentBody.Get(tank.BodyID);
		basic.CurHp=(int)body.Hp;
		string[] arr = tank.EngineID.Split('|');
		Table.TankComponentEngine engine = Table.TankComponentEngine.Get(uint.Parse(arr[0]));
		arr = tank.RadioID.Split('|');
		Table.TankComponentRadio radio = Table.TankComponentRadio.Get(uint.Parse(arr[0]));
		arr = tank.GunID.Split('|');
		Table.TankComponentGun gun = Table.TankComponentGun.Get(uint.Parse(arr[0]));
		arr = tank.TurretID.Split('|');
		Table.TankComponentTurret turret = Table.TankComponentTurret.Get(uint.Parse(arr[0]));
		arr = tank.TrackID.Split('|');
		Table.TankComponentTrack track = Table.TankComponentTrack.Get(uint.Parse(arr[0]));
		
		basic.BodyID = (int)body.ID;
		basic.EngineID = (int)engine.ID;
		basic.GunID = (int)gun.ID;
		basic.RadioID = (int)radio.ID;
		basic.TrackID = (int)track.ID;
		basic.TurretID = (int)turret.ID;
		
		pro.uid = uid;
		
		basic.Hp= (int)body.Hp;
		basic.userid = uid;
		
		
		pro.AimTime =(int)gun.AimTime;
		pro.BackSpeed =2000;
		pro.ForwardSpeed=(int)body.ForwardSpeed;
		pro.BackSpeed=(int)body.BackSpeed;
		pro.ClimbingAngle=(int)body.ClimbingAngle;
		pro.Hp=(int)body.Hp*100;
		pro.LoadBulletCD =(int)gun.LoadBulletCD *100;
		pro.LoadBulletNum = (int)gun.LoadBulletNum*100 ;
		pro.LoadBulletNumRemain=pro.LoadBulletNum;
		// A non-zero LoadBulletSpeed is scaled by 100; otherwise Rateire is copied unscaled.
		if(gun.LoadBulletSpeed !=0)
		{
		
			pro.LoadBulletSpeed = (int)gun.LoadBulletSpeed *100;
		}
		else{
		
			pro.LoadBulletSpeed = (int)gun.Rateire;
		}
		pro.OneHundredAccuracy=(int)gun.OneHundredAccuracy;
		pro.Power=(int)engine.Power;
		pro.RadioDistance=(int)radio.RadioDistance;
		pro.TurretDownAngel=(int)body.TurretDownAngel;
		pro.TurretRotateSpeed=(int)turret.TurretRotateSpeed;
		pro.TurretUpAngel=(int)body.TurretUpAngel;
		pro.uid=uid;
		pro.View=(int)turret.View;
		pro.WheelSpeed=(int)track.WheelSpeed;
		pro.bullet  = new List<BattleBullet>();
		// Each tank starts with a single bullet entry of type 1 and count 100, and that type is
		// selected.
		int bulletID = 1;
		BattleBullet battleBullet = new BattleBullet();
		battleBullet.num = 100;
		battleBullet.type = bulletID;
		pro.bullet.Add(battleBullet);
		pro.bulletType = bulletID;

	}
	
	public static void Load()
	{
		// Clears attack responses left from an earlier run before building the new field.
		bulletsAttackInfs.Clear();
		BattleFieldInfoRsp info = new BattleFieldInfoRsp();
		info.battleID=0;
		info.instanceID=0;
		// playerInfos and otherPlayerInfos get their entries in the same order: the player, then
		// AI 1 to 3.
		info.playerInfos = new List<BattleRoomPlayerPro>() ;
		info.otherPlayerInfos  = new List<BattleRoomPlayerInfo>();
		Struct.BattleRoomPlayerInfo basic;
		Struct.BattleRoomPlayerPro pro;
		
		// The player keeps the default group 0; all three AI tanks are put in group 1.
		GeneratePlayerData(playerTankID,(int)SysEnv.userID, out basic,out pro);
		// Overrides the generated value for the player only.
		pro.LoadBulletSpeed = 400;
		info.playerInfos.Add(pro);
		info.otherPlayerInfos.Add(basic);
		
		GeneratePlayerData(12080,ai1ID, out basic,out pro,1);
		info.playerInfos.Add(pro);
		info.otherPlayerInfos.Add(basic);
		
		//AI2
		GeneratePlayerData(13070,ai2ID, out basic,out pro,1);
		info.playerInfos.Add(pro);
		info.otherPlayerInfos.Add(basic);
		
		//AI3
		GeneratePlayerData(13070,ai3ID, out basic,out pro,1);
		info.playerInfos.Add(pro);
		info.otherPlayerInfos.Add(basic);
		info.state = 2;
		BattleServerInfoHandle.OnBattleFieldInfoRsp(info);
	}
	
	//当玩家死亡
	public static void CallDeadRsp(int killerid ,int deadid)
	{
		// The killer comes first in the parameters and is stored in killUid.
		BattlePlayerDeadRsp deadRsp = new BattlePlayerDeadRsp();
		deadRsp.deadUid = deadid;
		deadRsp.killUid = killerid;
		Message.Proto.delegate_BattlePlayerDeadRsp(deadRsp);
	}
	
	public static void CallBattleTankModuleRsp(int uid ,int moduleID, int moduleState)
	{
		BattleTankModuleRsp rsp = new BattleTankModuleRsp();
		rsp.uid = uid;
		rsp.info = new TankModule();
		// The ID is cast to byte, so only values 0 to 255 keep their value; the pilot response
		// below does the same.
		rsp.info.id = (byte)moduleID;
		rsp.info.state = moduleState;
		Message.Proto.delegate_BattleTankModuleRsp(rsp);
	}
	
	public static void CallBattlePilotRsp(int uid, int pilotID, int poiltState)
	{
		BattleTankPilotRsp rsp = new BattleTankPilotRsp();
		rsp.uid = uid;
		rsp.info = new TankPilot();
		rsp.info.id = (byte)pilotID;
		rsp.info.state = poiltState;
		Message.Proto.delegate_BattleTankPilotRsp(rsp);
	}
	
	public static void AddStep(BattleGuideStepBase step)
	{
		steps.Add(step);
	}
	
	/// <summary>
	/// Assumes currentStep is set; RunNext calls this before advancing the index.
	/// </summary>
	public static void EndStep()
	{
		currentStep.End();
		currentStep = null;
	}
	
	
	
	/// <summary>
	/// The first call starts step 0 at once. Later calls read the current step's completeNotify
	/// before ending it, advance the index and, if a step remains, start it through RunNextStep on
	/// the level manager's coroutine runner. After the last step the index passes the end and
	/// nothing more starts.
	/// </summary>
	public static void RunNext()
	{
		if(stepIdx < 0)
		{
			stepIdx ++;
			steps[stepIdx].Start();
			currentStep = steps[stepIdx];
			return;
		}
		
		bool b = currentStep.completeNotify;
		
		if(stepIdx >= 0)
			EndStep();
		
		stepIdx ++;
		if(stepIdx < steps.Count)
			LevelManagerBase.instance.StartCoroutine(RunNextStep(b));
	}
	
	/// <summary>
	/// With b true, shows the completion title for 1.3 seconds before the next step; otherwise it
	/// waits 0.3 seconds.
	/// </summary>
	private static IEnumerator RunNextStep(bool b)
	{
		
		if(b)
		{
			UIBattleGuide.instance.SetTitle(Common.Localized("完成"),string.Empty);
			yield return new WaitForSeconds(1.3f);
		}else
		{
			yield return new WaitForSeconds(0.3f);
		}
		// currentStep stays null until the wait ends, so Update and item events reach no step
		// meanwhile.
		steps[stepIdx].Start();
		currentStep = steps[stepIdx];
	}
	
	public static void Update()
	{
		if(currentStep != null)
		{
			currentStep.Update();
		}
	}
	
	/// <summary>
	/// Damage and remaining Hp are scaled by 100. Hp comes from the target tank's currentHP and is
	/// clamped at zero, e.g. currentHP 3 and damage 5 give -200, stored as 0, with damage 500.
	/// </summary>
	public static Message.BattleAttackRsp MakeBulletAttackRsp(int attackID,int targetID,int damage,byte shootType = 0)
	{
		Message.BattleAttackRsp attackRsq = new Message.BattleAttackRsp();
		attackRsq.attackerID = attackID;
		attackRsq.targetID = targetID;
		attackRsq.shootType = shootType;
		attackRsq.damage = damage * 100;
		attackRsq.Hp = (BattlePlayerManager.GetPlayer((uint)targetID).playerTank.currentHP - damage)*100;
		if(attackRsq.Hp < 0)attackRsq.Hp = 0;
		attackRsq.objectType = 100;
		return attackRsq;
	}
	
	/// <summary>
	/// The marker must exist in BattleGuideScene, since GetObject returns null for unknown names.
	/// The tank's posSync object is destroyed and the tank is set 0.1 above the terrain at the
	/// marker with the marker's rotation. Its TankBase component is then disabled, its rigidbody
	/// made kinematic and it is hidden.
	/// </summary>
	private static void InitAI(int id,string birthPos)
	{
		GameObject go = BattleGuideScene.instance.GetObject(birthPos);
		TankBase other = BattlePlayerManager.GetPlayer((uint)id).playerTank;
		GameObject.Destroy(other.posSync);
		Vector3 pos = go.transform.position;
		pos.y = Common.GetTerrainHeight(pos)+0.1f;
		other.transform.position = pos;
		other.transform.rotation = go.transform.rotation;
		other.enabled = false;
		other.GetComponent<Rigidbody>().isKinematic = true;
		other.SetRenderable(false);
	}
	
	/// <summary>
	/// Logs the entry event, moves the player to the birthPos marker and places the three AI tanks.
	/// The list is not cleared before AddStep, so UnReg must run before Init is called again or the
	/// steps are queued twice.
	/// </summary>
	public static void Init()
	{
		SDKManager.LogEvent(UmengEvent.battleGuide_Enter.ToString());
		GameObject go = BattleGuideScene.instance.GetObject("birthPos");
		TankPlayer.instance.SetPosition(go.transform.position);
		
		InitAI(ai1ID,"birthPos1");
		InitAI(ai2ID,"birthPos2");
		InitAI(ai3ID,"birthPos3");
		
		// The order of these calls is the order in which RunNext plays the steps.
		AddStep(new BattleGuide1_1(GameEventType.None,Common.Localized("保持设备上可见"),string.Empty, 0, 0.33f, false));
		AddStep(new BattleGuide1_2(GameEventType.None,Common.Localized("使用屏幕右侧控制镜头"), string.Empty, 0, 0.66f, false));
		AddStep(new BattleGuide1_3(GameEventType.Guide_LockObject,Common.Localized("瞄准左侧的碉堡"),Common.Localized("炮塔跟随你的镜头转动"), 0, 0.66f, true));
		AddStep(new BattleGuide1_4(GameEventType.Guide_LockObject,Common.Localized("瞄准右侧的坦克"), Common.Localized("炮塔跟随你的镜头转动"), 0, 1f, true));
		AddStep(new BattleGuide2_1(GameEventType.None,Common.Localized("使用摇杆操控你的坦克"), string.Empty, 1, 0f, false));
		AddStep(new BattleGuide2_2(GameEventType.None,Common.Localized("移动到指定位置"),Common.Localized("向箭头方向的位置移动"), 1, 1f, true));
		AddStep(new BattleGuide2_3(GameEventType.None,Common.Localized("移动到指定位置"), Common.Localized("向箭头方向的位置移动"), 2, 0.4f, true));
		AddStep(new BattleGuide2_4(GameEventType.PlayerCanHitTarget,Common.Localized("瞄准敌人"), Common.Localized("炮塔跟随你的镜头转动"), 2, 0.6f, true));
		AddStep(new BattleGuide2_5(GameEventType.PlayerDead,Common.Localized("摧毁敌人装甲"), string.Empty, 2, 1f, true));
		AddStep(new BattleGuide3_1(GameEventType.None,Common.Localized("注意!战车在战斗中受损"), Common.Localized("成员和模块损坏将影响坦克属性"), 3, 0f, false));
		AddStep(new BattleGuide3_2(GameEventType.None,Common.Localized("驾驶员受伤"), Common.Localized("使用急救包治疗成员"), 3, 0.5f, true));
		AddStep(new BattleGuide3_3(GameEventType.None,Common.Localized("引擎受损"), Common.Localized("使用修理箱修复模块"), 3, 1f, true));
		AddStep(new BattleGuide3_4(GameEventType.None,Common.Localized("移动到指定位置"), Common.Localized("向箭头方向的位置移动"), 4, 0.2f, true));
		AddStep(new BattleGuide3_5(GameEventType.Guide_Snipe,Common.Localized("切换到狙击模式进行精确瞄准"), string.Empty, 4, 0.4f, true));
		AddStep(new BattleGuide3_6(GameEventType.None,Common.Localized("在狙击模式下攻击敌人"), string.Empty, 4, 0.4f, false));
		AddStep(new BattleGuide3_7(GameEventType.None,Common.Localized("坦克前部拥有最后的装甲，不易被击穿"), string.Empty, 4, 0.4f, false));
		AddStep(new BattleGuide3_8(GameEventType.None,Common.Localized("坦克两侧和后部更容易被击穿"), string.Empty, 4, 0.4f, false));
		AddStep(new BattleGuide3_9(GameEventType.None,Common.Localized("移动到指定地点攻击敌人侧面 "), Common.Localized("侧面和后面的装甲较为薄弱"), 4, 0.6f, true));
		AddStep(new BattleGuide3_10(GameEventType.PlayerDead,Common.Localized("摧毁敌人装甲 "), Common.Localized("瞄准敌人装甲薄弱的部位"), 4, 1f, true));
		AddStep(new BattleGuide4_1(GameEventType.PlayerDead,Common.Localized("攻击移动中的战车 "), Common.Localized("瞄准敌人自动锁定"), 5, 1f, true));
		AddStep(new BattleGuide4_2(GameEventType.None,Common.Localized("恭喜您完成所有教程 "), string.Empty, 5, 1f, false));
	}
	
	/// <summary>
	/// Each step unregisters before the list is cleared, so another Init starts from an empty list.
	/// stepIdx and currentStep are reset here as well.
	/// </summary>
	public static void UnReg()
	{
		for(int i = 0 ; i < steps.Count;i++)
		{
			steps[i].UnReg();
		}
		steps.Clear();
		stepIdx = -1;
		currentStep = null;
	}
	
	public static void AddBattleItem(int pos,int itemnum,int itemid)
	{
		Struct.BattleItem item = new Struct.BattleItem();
		item.pos = pos;
		item.itemnum = itemnum;
		item.itemid = itemid;
		battleItems.Add(item);
		// Called after each append so UIBattle sees the grown list.
		UIBattle.instance.InitBattleItems();
		
	}
}
