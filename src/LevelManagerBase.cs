/*
 * Sets up and runs one battle scene, routes battle events to tanks, scene blocks, UI and sound,
 * and tears everything down on exit. Init stores the component in the static instance, registers
 * one handler for a fixed set of battle events, loads the map config and its flag points, queues
 * resource jobs on the LazyLoader, and waits for that queue to empty before marking loading as
 * done. The server-driven events all come into OnRecvBattleEvent, which switches on the event
 * type. Battle state, terrain bounds, the attack layer mask and the instance are static, so they
 * outlive the component until Destroy resets them. Exit runs OnExitLevel, then the ExitLevelDelay
 * coroutine, then ExitLevel(callback), and finally OnDestroy and Destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using hamsterbyte.PoolMaster;

public class LevelManagerBase : MonoBehaviour
{
    /// <summary>
    /// Receives the remaining battle time in seconds; BattleTimeTick calls every registered handler
    /// once per frame with its local countdown.
    /// </summary>
    public delegate void OnBattleTimeTickDelegate(float lefttime);
    public delegate void OnBattleKillTickDelegate(float t);
    protected float delayedShowBattleResult = 0;
    protected OnBattleTimeTickDelegate battleTimeTickDelegate;
    protected OnBattleTimeTickDelegate battleKillTickDelegate;
    /// <summary>
    /// Set at the start of Init and cleared at the end of Destroy; the static player lookups return
    /// null or false while it is null.
    /// </summary>
    public static LevelManagerBase instance = null;
    public LevelMapData mapData = null;
    public Table.Map mapInfo = null;
    public Table.Battlefield battleFieldInfo = null;
    /// <summary>
    /// Resource folder prefix; LoadLevelData appends the map row's ConfigFile to it to load the
    /// level data asset.
    /// </summary>
    protected string mapDataRes = "MapData/";
    /// <summary>
    /// Bit mask built in Init from five layer names, where a layer with index n adds 1 &lt;&lt; n;
    /// for example a layer at index 8 adds 256.
    /// </summary>
    public static int attackLayer = 0;
    public Material outlineMat;
    public List<PVPScoreInfoExtra> scores = new List<PVPScoreInfoExtra>();
    /// <summary>
    /// Created in PreLoadResources; Destroy clears its pools and drops the reference.
    /// </summary>
    public ObjectPool poolManager;
    public delegate void OnExitLevelForGuide(bool force);
    public static OnExitLevelForGuide onExitLevelForGuide = null;
    public delegate void OnBattleSateNoBattle(uint i);
    public static OnBattleSateNoBattle onBattleSateNoBattle = null;

    public static bool isNight = false;
    //地表区域
    public static float[] terrainBounds = new float[4];

    /// <summary>
    /// Filled by InitArea with one entry per GameObject tagged "Area".
    /// </summary>
    public List<SceneArea> areas = new List<SceneArea>();
    /// <summary>
    /// Circular region given by a world center and a radius; InitArea takes the radius from the
    /// object's X scale.
    /// </summary>
    public class SceneArea
    {
        public Vector3 center;
        public float radius;
        public SceneArea(Vector3 v, float f)
        {
            center = v;
            radius = f;
        }
    }

    /// <summary>
    /// Area entries of type FlagPoint taken from the loaded map data; LoadLevelData clears this
    /// list and rebuilds it.
    /// </summary>
    public List<LevelAreaData> flagDatas = new List<LevelAreaData>();
    /// <summary>
    /// LoadLevelData appends one entry per flag data, holding the spawned flag object.
    /// </summary>
    public List<SceneFlag> flags = new List<SceneFlag>();

    /// <summary>
    /// Pairs a flag point's map data with its spawned flag object.
    /// </summary>
    public class SceneFlag
    {
        public LevelAreaData data;
        public GameObject flagObject;
        public Vector3 uiWorldPos;
        public SceneFlag(LevelAreaData d, GameObject go)
        {
            data = d;
            flagObject = go;
            // Reads the first child's position, so it must run after LoadLevelData has put that
            // child on the terrain; the result sits 20 units above it.
            uiWorldPos = go.transform.GetChild(0).transform.position + Vector3.up * 20;
        }
    }
    public BattleUIManager uiManager = new BattleUIManager();
    /// <summary>
    /// Holds the local player's level and experience as recorded when the battle begins.
    /// </summary>
    public BeforeBattlePlayerData beforeBattlePlayerData = new BeforeBattlePlayerData();




    /// <summary>
    /// Forwards to the global event manager, so events fired here come back to OnRecvBattleEvent
    /// when their type is registered.
    /// </summary>
    public void OnBattleEvent(GameEventType ev, object[] args)
    {
        DortaLix.EventManager.Instance.FireEvent(ev, args);
    }

    /// <summary>
    /// Registers the same handler for fourteen event types. EatCoin and SPSill_Rage_Change have no
    /// case in the base switch, so overrides must handle them. UnRegBattleEvent has to list the
    /// same types or handlers stay registered after the level is gone.
    /// </summary>
    protected virtual void OnRegBattleEvent()
    {
        Debug.Log("游戏战斗事件注册");
        DortaLix.EventManager.Instance.Reg(GameEventType.BattleStart, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.PlayerDead, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.Hit, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.EatCoin, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.PlayerHit, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.OtherPlayerSpawn, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.PlayerSpawn, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.RemovePlayer, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.PlayerRevive, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.SPSill_Rage_Change, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.GameSetting_Pefermance, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.SinglePveSyncStarRsp, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.BattleAddBlockRsp, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.BattleDeleteBlockRsp, OnRecvBattleEvent);
    }

    /// <summary>
    /// Called from Destroy; it mirrors OnRegBattleEvent one for one.
    /// </summary>
    protected virtual void UnRegBattleEvent()
    {
        DortaLix.EventManager.Instance.UnReg(GameEventType.BattleStart, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.PlayerDead, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.Hit, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.EatCoin, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.PlayerHit, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.OtherPlayerSpawn, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.PlayerSpawn, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.RemovePlayer, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.PlayerRevive, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.SPSill_Rage_Change, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.GameSetting_Pefermance, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.SinglePveSyncStarRsp, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.BattleAddBlockRsp, OnRecvBattleEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.BattleDeleteBlockRsp, OnRecvBattleEvent);
    }

    /// <summary>
    /// Runs on every BattleStart event. The battle counter, UI display and tank activation happen
    /// each time. Prewar cleanup, the level and experience snapshot, and OnBattleBegin run only
    /// when the state is not already battling, so a repeated BattleStart does not start a second
    /// timer.
    /// </summary>
    protected virtual void OnRecvBattleStartEvent()
    {
        DataWrapper.Player.battleTimes++;
        NetLog.GetInstance().PostLog("Battle Start", EModule.none);
        Debug.LogError("--------------------------->GameEventType.BattleStart _________>RoomModel.Instance.GetState() = " + GetState());
        if (GetState() != BattleState.battling)
        {
            if (PVP_NetHandler.instance)
            {
                PVP_NetHandler.instance.isCountDownOver = true;
            }
            if (UI_Prewar.instance != null)
            {
                UI_Prewar.instance.DestroygameObject();
            }
            // Taken before the battle so results can be compared against the values from before
            // it.
            beforeBattlePlayerData.SetData(DataWrapper.Player.instance.level, DataWrapper.Player.instance.exp);
            OnBattleBegin();
        }

        // Uses the static instance rather than this; both refer to the same object once Init has
        // run.
        instance.ShowBattleUI(true, 0);
        // If the local tank is already dead when the battle starts, PlayerDead is fired with 0 as
        // the second argument. That goes through the event manager, back into OnRecvBattleEvent,
        // and brings up the death UI.
        if (!TankPlayer.instance.IsAlive())
        {
            instance.OnBattleEvent(GameEventType.PlayerDead, new object[] { (int)TankPlayer.instance.GetPlayerID(), 0 });
        }
        //激活坦克
        foreach (var tank in SceneObjectList.tanks)
        {
            // Non-player tanks that are already dead get their death handling. Every other tank,
            // including the local player's, gets its rigidbody switched on.
            if (!tank.isPlayer && !tank.IsAlive())
            {
                tank.OnDead();
            }
            else
            {
                tank.ActiveRigidBody(true);
            }
        }
        BattleSoundManager.PlayBeginMusic();
    }

    /// <summary>
    /// Central dispatcher for the registered battle events. Each case casts args by position, so
    /// the sender must supply the exact types and order expected here, or the casts throw.
    /// </summary>
    protected virtual void OnRecvBattleEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.BattleStart:
                OnRecvBattleStartEvent();
                break;
            case GameEventType.BattleDeleteBlockRsp:
                //处理删除 积木消息响应
                Debug.Log("----------------------------BattleDeleteBlockRsp----------------------------------");
                // args[0] carries the delete response. Every listed id is looked up, scene objects
                // get OnDead first, and then the id is removed from the list whatever its type.
                TankProtocol.BattleDeleteBlockRsp dele_event = (TankProtocol.BattleDeleteBlockRsp)args[0];
                for (int i = 0; i < dele_event.id.Count; i++)
                {
                    IObject asobi = SceneObjectList.GetObject((uint)dele_event.id[i]);
                    if (asobi is ASceneObject)
                    {
                        (asobi as ASceneObject).OnDead();
                    }
                    SceneObjectList.RemoveObject((uint)dele_event.id[i]);
                }
                break;
            case GameEventType.BattleAddBlockRsp:

                //处理增加积木消息响应
                Debug.Log("----------------------------BattleAddBlockRsp----------------------------------");
                // Each protocol entry becomes a scene block. The coordinates are cast to float,
                // xyz gives the position and dx, dy, dz give the second vector, and the block is
                // then registered in SceneObjectList.
                TankProtocol.BattleAddBlockRsp add_event = (TankProtocol.BattleAddBlockRsp)args[0];
                for (int i = 0; i < add_event.data.Count; i++)
                {
                    ASceneObject sObject = SceneObjectFactory.CreateSceneBlcok((uint)add_event.data[i].id, (uint)add_event.data[i].modelid, new Vector3((float)add_event.data[i].x, (float)add_event.data[i].y, (float)add_event.data[i].z),
                        new Vector3((float)add_event.data[i].dx, (float)add_event.data[i].dy, (float)add_event.data[i].dz));
                    SceneObjectList.AddObject(sObject);
                }
                break;
            case GameEventType.PlayerRevive:
                {
                    // args holds the reviving player's uint id and a world position.
                    uint id = (uint)args[0];
                    Vector3 pos = (Vector3)args[1];
                    TankBase tankRevive = GetPlayerTank(id);
                    if (tankRevive != null)
                    {
                        // The tank is reinitialized and revived before it is moved, then its team
                        // is told about the revive.
                        tankRevive.InitTank();
                        tankRevive.OnRevive();
                        tankRevive.transform.position = pos;
                        SceneObjectList.GetTeam(tankRevive.GetGroup()).OnRevive();
                    }
                    else
                    {
                        // Logs the id when no tank is found for it.
                        NetLog.GetInstance().PostLog("复活异常 " + id + " 为空", EModule.none);
                    }
                }
                break;
            case GameEventType.PlayerDead:
                {
                    // args[0] is the dead player's id; args[1] is looked up as a player and
                    // treated as the one credited with the kill.
                    int dataid = (int)args[0];
                    int earnNum = (int)args[1];
                    BattlePlayer player = BattlePlayerManager.GetPlayer((uint)earnNum);
                    // A kill is counted, both kill panels refreshed and kill sound and effects
                    // played only when that player exists and the first-battle guide is off.
                    if (player != null && !SysEnv.firstBattleGuide)
                    {
                        player.killNum++;
                        UIBattle.instance.playerKillGroup.UpdateInfs();
                        UIBattle.instance.enemyKillGroup.UpdateInfs();
                        BattleSoundManager.PlayKill(player.playerTank);
                        TankBase attacker = player.playerTank;
                        attacker.OnDestoryEnemy();
                    }

                    // The death is processed either way, passing the crediting player's tank, or
                    // null when no such player exists.
                    if (player != null)
                    {
                        OnDead((uint)dataid, 0, player.playerTank);
                    }
                    else
                    {
                        OnDead((uint)dataid, 0, null);
                    }

                    break;
                }
            case GameEventType.Hit:
                // The Hit args are, in order: shooter id, target id, raw damage, damage type byte,
                // from byte, the target's new HP, and a hit point in the target's local space.
                uint idShooter = (uint)args[0];
                uint idAttacked = (uint)args[1];
                // Raw damage is scaled by 0.01 and rounded up: 1250 becomes 12.5 and then 13, and
                // 1 becomes 1.
                int damage = Mathf.CeilToInt((int)args[2] * 0.01f);
                byte damagetype = (byte)args[3];
                byte from = (byte)args[4];
                int attackedHP = (int)args[5];
                Vector3 hitPoint = (Vector3)args[6];

                TankBase shooter = GetPlayerTank(idShooter);
                TankBase attacked = GetPlayerTank(idAttacked);

                if (shooter != null && attacked != null)
                {
                    int oldAttackHp = attacked.currentHP;
                    attacked.SetHP(attackedHP, shooter);
                    // When the target had nonzero HP and the type is neither 1 nor 3, the shown
                    // damage becomes the actual HP drop. For example, HP going from 300 to 180
                    // shows 120. Otherwise the scaled server value is shown.
                    if (oldAttackHp != 0 && damagetype != 1
                        && damagetype != 3)
                    {
                        damage = Mathf.Abs(oldAttackHp - attacked.currentHP);
                    }
                    UIBattle.instance.ShowHitInfo(idShooter, idAttacked, damage, damagetype, from);
                    // Converts the local hit point to world space before it is used for sound and
                    // effects.
                    hitPoint = attacked.transform.TransformPoint(hitPoint);
                    BattleSoundManager.PlayHitTank(shooter, attacked, hitPoint, damagetype, from);
                    if (attacked.IsInSight())
                    {
                        if (!attacked.isPlayer || (attacked.isPlayer && !UIAiming.Instance().sniperMode))//狙击模式下，击中闪光效果由爆炸引爆时触发
                        {
                            // The effect rotation looks from the hit point toward the target's
                            // center.
                            Vector3 normal = attacked.transform.position - hitPoint;
                            Quaternion rotation = Quaternion.LookRotation(normal);
                            // Type 1 spawns the miss effect; every other type spawns the hit
                            // effect.
                            if (damagetype == 1)//未穿透
                            {
                                PoolTankEffectSpawner.SpawnEffect(shooter, TankEffectType.miss, hitPoint, rotation);
                            }
                            else
                            {
                                PoolTankEffectSpawner.SpawnEffect(shooter, TankEffectType.hit, hitPoint, rotation);
                            }
                        }
                    }
                    // Hits on the local player add a hit force and fire PlayerHit, which the base
                    // switch treats as a no-op.
                    if (attacked.isPlayer)
                    {
                        attacked.motor.AddHitForce(shooter, hitPoint);
                        DortaLix.EventManager.Instance.FireEvent(GameEventType.PlayerHit);
                    }
                    // When the local player fired, the target's UI shows the hit type. Type 3 and
                    // type 1 additionally fire their own guide events.
                    if (shooter.isPlayer)
                    {
                        attacked.tankUI.ShowHitType(true, damagetype);
                        if (damagetype == 3)
                        {
                            UIBattleGuideSimple.FireEvent(GameEventType.PlayerNoPenetration, attacked);
                        }
                        if (damagetype == 1)
                        {
                            UIBattleGuideSimple.FireEvent(GameEventType.PlayerRicochet);
                        }
                    }
                }
                break;
            // These registered types do nothing here; subclasses can override the handler to react
            // to them.
            case GameEventType.PlayerHit:
                break;
            case GameEventType.SinglePveSyncStarRsp:
                break;
            case GameEventType.OtherPlayerSpawn:
            case GameEventType.PlayerSpawn:
                break;
            case GameEventType.RemovePlayer:
                // args[0] is the tank to drop from the minimap; both the minimap and the tank are
                // checked first.
                if (args[0] != null)
                {
                    TankBase tank2 = (TankBase)args[0];
                    if (MiniMap.instance != null && tank2 != null && tank2.transform != null)
                    {
                        MiniMap.instance.RemoveTank(tank2);
                    }
                }
                break;
            case GameEventType.GameSetting_Pefermance:
                LevelQuality.OnPerformanceChange();
                break;

        }
    }

    /// <summary>
    /// Looks up the battlefield row for the current battle id through the table's Get method.
    /// </summary>
    public Table.Battlefield GetBattleData()
    {
        Table.Battlefield data = Table.Battlefield.Get(BattleServerInfoHandle.GetBattleID());
        return data;
    }

    /// <summary>
    /// Finds the map row through the battlefield row's MapID, indexing both tables directly with
    /// the current battle id.
    /// </summary>
    public Table.Map GetMapData()
    {
        Table.Battlefield battlefieldInfo = Table.Battlefield.datas[BattleServerInfoHandle.GetBattleID()];
        return Table.Map.datas[battlefieldInfo.MapID];
    }

    /// <summary>
    /// Loads the map and battlefield rows, loads the config asset named by the map row, gathers the
    /// flag points, and spawns a flag with a ground ring for each one. It reads instance.mapData,
    /// so Init must have set instance first.
    /// </summary>
    protected void LoadLevelData()
    {
        mapInfo = GetMapData();
        battleFieldInfo = GetBattleData();
        UnityEngine.Object levelData = ResManager.Load(mapDataRes + mapInfo.ConfigFile, this);
        mapData = levelData as LevelMapData;
        flagDatas.Clear();
        if (instance.mapData != null)
        {
            foreach (var area in instance.mapData.areaDatas)
            {
                if (area.type == LevelAreaData.Type.FlagPoint)
                {
                    flagDatas.Add(area);
                }
            }
        }
        foreach (var data in flagDatas)
        {
            // The flag prefab's first child is moved onto the terrain at the flag point's X and Z.
            var go = Common.GenerateResource("Flag/bridge_qigan");
            var y = Common.GetTerrainHeight(data.pos);
            go.transform.GetChild(0).transform.position = new Vector3(data.pos.x, y, data.pos.z);
            LineRenderer line = go.GetComponent<LineRenderer>();
            List<Vector3> circle = new List<Vector3>();
            // Samples 60 points around the flag radius at the angle i/60·2π. For example, i = 15
            // gives π/2, which is the point at (x, z + radius), with Y taken from the terrain
            // height.
            int num = 60;
            Vector3 vector = Vector3.zero;
            for (int i = 0; i < num; i++)
            {
                float radius = ((float)i / num) * (Mathf.PI * 2f);
                vector.x = Mathf.Cos(radius) * data.radius + data.pos.x;
                vector.z = Mathf.Sin(radius) * data.radius + data.pos.z;
                vector.y = Common.GetTerrainHeight(vector);
                circle.Add(new Vector3(vector.x, vector.y, vector.z));
            }
            // Repeats the first point at the end so the line closes into a ring of 61 vertices.
            if (circle.Count > 0)
            {
                circle.Add(new Vector3(circle[0].x, circle[0].y, circle[0].z));
            }
            line.SetVertexCount(circle.Count);
            if (circle.Count > 0)
            {
                line.SetPositions(circle.ToArray());
            }
            flags.Add(new SceneFlag(data, go));
        }
    }

    /// <summary>
    /// A delay of exactly 0 switches the UI at once; any other value waits that many seconds in a
    /// coroutine.
    /// </summary>
    public void ShowBattleUI(bool b, float delay = 0)
    {
        if (delay == 0)
        {
            uiManager.ShowBattleUI(b);
        }
        else
        {
            StartCoroutine(_ShowBattleUI(b, delay));
        }
    }

    IEnumerator _ShowBattleUI(bool b, float f)
    {
        yield return new WaitForSeconds(f);
        uiManager.ShowBattleUI(b);
    }

    /// <summary>
    /// Does nothing when no level is active.
    /// </summary>
    public static void RemovePlayer(uint uid)
    {
        if (instance != null)
        {
            BattlePlayerManager.RemovePlayer(uid);
        }
    }

    /// <summary>
    /// Returns false when no level is active.
    /// </summary>
    public static bool HasPlayer(uint uid)
    {
        if (instance != null)
        {
            return BattlePlayerManager.HasPlayer(uid);
        }
        return false;
    }

    /// <summary>
    /// Returns null when no level is active.
    /// </summary>
    public static BattlePlayer GetPlayer(uint uid)
    {
        if (instance != null)
        {
            return BattlePlayerManager.GetPlayer(uid);
        }
        return null;
    }

    /// <summary>
    /// Returns null when no level is active or the player is unknown.
    /// </summary>
    public static TankBase GetPlayerTank(uint uid)
    {
        if (instance != null)
        {
            BattlePlayer player = BattlePlayerManager.GetPlayer(uid);
            if (player != null)
            {
                return player.playerTank;
            }
        }
        return null;
    }


    /// <summary>
    /// Adds to the multicast delegate; the same function added twice is called twice per tick.
    /// </summary>
    public void RegisterBattleTimeTickDelegate(OnBattleTimeTickDelegate func)
    {
        battleTimeTickDelegate += func;
    }


    /// <summary>
    /// Runs the tank's death, shows the death screen when it is the local player's tank, and tells
    /// the tank's team. A null attacker is passed on to the death screen unchanged.
    /// </summary>
    public static void OnDead(uint id, int revive, TankBase attacker)
    {
        TankBase tank = GetPlayerTank(id);
        if (tank != null)
        {
            tank.OnDead();
        }

        if (tank == TankPlayer.instance)//local player  show battle end
        {
            UIBattleDead.Active(attacker);
        }
        if (tank != null)
        {
            SceneObjectList.GetTeam(tank.GetGroup()).OnDead();
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Pins the loading bar at full each frame until the LazyLoader queue is empty. It then waits
    /// two more frames before marking battle loading as done.
    /// </summary>
    protected IEnumerator WaitLoading()
    {
        while (true)
        {
            if (UILoading.instance != null)
            {
                UILoading.instance.SetProgress(1f);
            }
            if (LazyLoader.GetInstance().tobeloaded.Count == 0)
            {
                yield return null;
                yield return null;
                NetLog.GetInstance().PostLog("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!SendLoadComplete", EModule.none);
                BattleLoading.SetState(BattleLoading.State.alldone);
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Stores the active terrain's extent as [minX, maxX, minZ, maxZ]. It then builds four
    /// invisible walls along the edges from a cube primitive with its renderer removed, each 8
    /// units thick and 500 high, centered 4 units inside the edge. For example, a terrain at x = 0
    /// with size 1000 gets walls at x = 4 and x = 996.
    /// </summary>
    public static void InitTerrainBounds()
    {
        Vector3 terrainPos = Terrain.activeTerrain.transform.position;
        terrainBounds[0] = terrainPos.x;
        terrainBounds[1] = terrainPos.x + Terrain.activeTerrain.terrainData.size.x;
        terrainBounds[2] = terrainPos.z;
        terrainBounds[3] = terrainPos.z + Terrain.activeTerrain.terrainData.size.z;
        GameObject prim = GameObject.CreatePrimitive(PrimitiveType.Cube);
        prim.layer = LayerMask.NameToLayer("Ignore Raycast");
        GameObject.DestroyImmediate(prim.GetComponent<MeshRenderer>());
        prim.transform.localScale = new Vector3(8, 500, Terrain.activeTerrain.terrainData.size.z);
        Vector3 tempPos = prim.transform.position;
        tempPos.y = Terrain.activeTerrain.transform.position.y;
        tempPos.x = terrainBounds[0] + 4;
        tempPos.z = (terrainBounds[2] + terrainBounds[3]) * 0.5f;
        prim.transform.position = tempPos;
        // A copy of the first wall is moved to the maximum X edge.
        GameObject go2 = GameObject.Instantiate(prim) as GameObject;
        tempPos = go2.transform.position;
        tempPos.x = terrainBounds[1] - 4;
        tempPos.z = (terrainBounds[2] + terrainBounds[3]) * 0.5f;
        go2.transform.position = tempPos;
        // A third copy is scaled to span the X extent and placed at the minimum Z edge; go4
        // repeats it at the maximum Z edge.
        GameObject go3 = GameObject.Instantiate(prim) as GameObject;
        go3.transform.localScale = new Vector3(Terrain.activeTerrain.terrainData.size.x, 500, 8);
        tempPos = go3.transform.position;
        tempPos.x = (terrainBounds[0] + terrainBounds[1]) * 0.5f;
        tempPos.z = terrainBounds[2] + 4;
        go3.transform.position = tempPos;
        GameObject go4 = GameObject.Instantiate(go3) as GameObject;
        tempPos = go4.transform.position;
        tempPos.x = (terrainBounds[0] + terrainBounds[1]) * 0.5f;
        tempPos.z = terrainBounds[3] - 4;
        go4.transform.position = tempPos;
    }

    /// <summary>
    /// instance is assigned first because LoadLevelData and the static helpers depend on it. Three
    /// jobs are queued on the LazyLoader, and PreLoadResources queues more of its own. WaitLoading
    /// then waits until the queue is empty. The AI managers are created only after every registered
    /// player's tank is activated.
    /// </summary>
    public virtual void Init()
    {
        instance = this;
        SysEnv.canStartTrigeGuide = true;
        gameObject.AddComponent<PVP_NetHandler>();
        OnRegBattleEvent();
        //预先加载 缓存
        PrePareArrow();
        outlineMat = Common.LoadResource("Materials/outline", TankPlayer.instance) as Material;
        gameObject.AddComponent<BattleMessageSender>();
        // Combines the layers used for attack tests: Tank, LockedTank, PlayerTank, Default and
        // Ground.
        attackLayer = (1 << LayerMask.NameToLayer("Tank")) | (1 << LayerMask.NameToLayer("LockedTank")) | (1 << LayerMask.NameToLayer("PlayerTank")) | (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("Ground"));
        BattleEvent.Reg();
        Common.RemoveExtraAudioListener();
        Camera cam = SystemLoader.uiCamera.GetComponent<Camera>();
        Util.LogWarning("PVP init");
        DortaLix.EventManager.Instance.FireEvent(GameEventType.GameLevel_Init);
        // Runs between the GameLevel_Init and GameLevel_InitMapData events, so listeners of the
        // second event can read mapData and flags.
        LoadLevelData();
        DortaLix.EventManager.Instance.FireEvent(GameEventType.GameLevel_InitMapData);
        uiManager.Init();
        LazyLoader.GetInstance().AddLoad(PresentationManager.Init);
        PrepareCamera();
        LazyLoader.GetInstance().AddLoad(LevelQuality.Process);
        LazyLoader.GetInstance().AddLoad(PreLoadResources);
        StartCoroutine(WaitLoading());
        InitArea();

        foreach (var player in BattlePlayerManager.players.Values)
        {
            player.playerTank.Activate();
        }
        TankAIAreaManager.Create();
        TankAIManager.Create();
        BattleGuideManager.Init();
    }


    /// <summary>
    /// Loads the arrow prefab asynchronously; the callback binds the arrow to the local player only
    /// once loading finishes.
    /// </summary>
    void PrePareArrow()
    {
        string path = "Arrow/arrows";
        Common.GenerateResourceAsync(path, delegate(GameObject go)
        {
            Arrow.instance.player = TankPlayer.instance;
            Arrow.instance.Active();
        });
    }


    /// <summary>
    /// Collects an area for each GameObject tagged "Area"; the areas list is appended to and never
    /// cleared here.
    /// </summary>
    void InitArea()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Area");
        foreach (var obj in objs)
        {
            SceneArea area = new SceneArea(obj.transform.position, obj.transform.localScale.x);
            areas.Add(area);
        }
    }

    /// <summary>
    /// Adds a SceneDynamicObj component to every PresentationBase object in the scene.
    /// </summary>
    protected void ProcessDynamicObjects()
    {
        PresentationBase[] allBases = GameObject.FindObjectsOfType<PresentationBase>();
        foreach (var pb in allBases)
        {
            pb.gameObject.AddComponent<SceneDynamicObj>();
        }
    }

    /// <summary>
    /// Counts players whose tank data Type equals 1; the two methods below count Type 3 and Type 2
    /// in the same way.
    /// </summary>
    protected virtual int GetNumOfLightTank()
    {
        int num = 0;
        foreach (BattlePlayer player in BattlePlayerManager.players.Values)
        {
            if (player.playerTank.data.Type == 1)
                num++;
        }
        return num;
    }

    protected virtual int GetNumOfHeavyTank()
    {
        int num = 0;
        foreach (BattlePlayer player in BattlePlayerManager.players.Values)
        {
            if (player.playerTank.data.Type == 3)
                num++;
        }
        return num;
    }

    protected virtual int GetNumOfMidTank()
    {
        int num = 0;
        foreach (BattlePlayer player in BattlePlayerManager.players.Values)
        {
            if (player.playerTank.data.Type == 2)
                num++;
        }
        return num;
    }

    /// <summary>
    /// Creates the pool object, hands it to the sound manager, and queues each pool creation as its
    /// own LazyLoader job. Because of that, WaitLoading does not finish until every job has run.
    /// </summary>
    protected virtual void PreLoadResources()
    {
        int lightCount = GetNumOfLightTank();
        int midCount = GetNumOfMidTank();
        int heavyCount = GetNumOfHeavyTank();
        int totalTank = lightCount + midCount + heavyCount;
        
        Table.TankNormalEffect normalEffect0 = Table.TankNormalEffect.Get("1");
        Table.TankNormalEffect normalEffect1 = Table.TankNormalEffect.Get("2");
        Table.TankNormalEffect normalEffect2 = Table.TankNormalEffect.Get("3");

        GameObject go = new GameObject("Pool");
        poolManager = go.AddComponent<ObjectPool>();
        poolManager.smartBufferMode = SmartBufferMode.DoubleThenHalf;
        BattleSoundManager.Init(poolManager);
        LazyLoader.GetInstance().AddLoad(()=>
            {
                PoolObjectManager.CreateUIPool(poolManager, "UI/HurtUI/UIDamage_Hit", "UI/HurtUI/UIDamage_Hit", 10, 30, 5f, false);
            });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/scene_hit_01", "new/scene_hit_01", 5, 10, 5f, false); });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/tank_hit_03", "new/tank_hit_03", 5, 10, 5f, false); });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/tank_hit_10", "new/tank_hit_10", 5, 10, Table.Effect.GetEffectTime(23), false); });
        LazyLoader.GetInstance().AddLoad(() =>
        {
            // The pool path comes from the effect table entry referenced by the Fire column of
            // TankNormalEffect row "1"; the DiQiang and SiWang jobs below work the same way.
            string path = Table.Effect.Get(Table.TankNormalEffect.Get("1").Fire).EffectName;
            PoolObjectManager.CreateEffectPool(poolManager, path, path, 10, 20, 5f, false);
        });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/tank_fire_02", "new/tank_fire_02", 5, 10, 5f, false); });
        LazyLoader.GetInstance().AddLoad(()=>{
            string path = Table.Effect.Get(Table.TankNormalEffect.Get("1").DiQiang).EffectName;
            PoolObjectManager.CreateEffectPool(poolManager, path, path, 5, 10, 5f, false);
        });
        LazyLoader.GetInstance().AddLoad(()=>
        {
            string path = Table.Effect.Get(Table.TankNormalEffect.Get("1").SiWang).EffectName;
            PoolObjectManager.CreateEffectPool(poolManager, path, path, 7, 7, 5f, false);
        });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/tank_hit_001", "new/tank_hit_001", 7, 7, 5f, false); });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/tank_keep_08", "new/tank_keep_08", 7, 7, 5f, false); });
        LazyLoader.GetInstance().AddLoad(()=>{ PoolObjectManager.CreateEffectPool(poolManager, "new/tank_hit_003_a", "new/tank_hit_003_a", 7, 7, 5f, false); });
        LazyLoader.GetInstance().AddLoad(()=>{
            PoolObjectManager.CreateObjectPool(poolManager, "bullet", "Effect/new/Missile", 5, 20, 5f, false);
            PoolObjectManager.CreateObjectPool(poolManager, "bulletOnline", "Effect/new/MissileOnline", 5, 20, 5f, false);
        });
        // Fired once the pool jobs have been queued.
        DortaLix.EventManager.Instance.FireEvent(GameEventType.GameLevel_PreLoadRes);
    }

    /// <summary>
    /// The old main camera is removed with DestroyImmediate, because Unity's Destroy is deferred
    /// and Camera.main would otherwise still return it below. The UI camera's AudioListener is
    /// turned off here and turned back on in Destroy.
    /// </summary>
    protected virtual void PrepareCamera()
    {
        if (Camera.main != null)
        {
            DestroyImmediate(Camera.main.gameObject);
        }
        GameObject camObj = Common.GenerateResource("Camera/BattleCamera");
        camObj.AddComponent<CameraChecker>();
        //scene for ui
        SystemLoader.uiCamera.GetComponent<AudioListener>().enabled = false;
        UIAiming.Instance().SetUI(UIBattle.instance.Go_LockCenter);
        UIAiming.Instance().SetTarget(TankPlayer.instance);
        Camera.main.gameObject.AddComponent<InGameInput>();
        Camera.main.farClipPlane = 500;
        Camera.main.useOcclusionCulling = false;

        // Removes any BoxCollider under the battle camera.
        BoxCollider boxCollider = Camera.main.GetComponentInChildren<BoxCollider>();
        if (boxCollider)
        {
            Destroy(boxCollider);
            boxCollider = null;
        }
    }

    /// <summary>
    /// Sets the state to battling and starts a new countdown coroutine on every call.
    /// </summary>
    protected virtual void OnBattleBegin()
    {
        if (GetState() != BattleState.battling)
        {
            SetState(BattleState.battling);
        }

        StartCoroutine(BattleTimeTick());
    }

    public float GetBattleTime()
    {
        return BattleServerInfoHandle.battleInfos.remaintime;
    }

    float localBattleEndTime = 0;
    /// <summary>
    /// Reads the server's remaining time once and then counts it down locally with Time.deltaTime.
    /// Handlers get the value before each frame: starting at 180 at 60 fps, they see 180 and then
    /// about 179.98. The loop ends once the value drops below zero and records the end time.
    /// </summary>
    protected IEnumerator BattleTimeTick()
    {
        float battleTimeRemaining = GetBattleTime();
        while (true)
        {
            if (battleTimeTickDelegate != null)
            {
                battleTimeTickDelegate(battleTimeRemaining);
            }
            yield return null;
            battleTimeRemaining -= Time.deltaTime;
            if (battleTimeRemaining < 0)
            {
                break;
            }
        }
        localBattleEndTime = Time.time;
    }


    private static ScreenFade2 screenfade2;
    public static bool isBattleEndExit = false;

    /// <summary>
    /// Depends on instance to host the coroutine. Passing true shows the battle-end tips and adds
    /// three seconds before the fade.
    /// </summary>
    public static void OnExitLevel(bool b = false)
    {
        UIAiming.Instance().OnBattleEnd();
        isBattleEndExit = b;
        Util.Log("OnExitLevel !!");
        instance.StartCoroutine(instance.ExitLevelDelay(2f));
    }

    /// <summary>
    /// Blocks UI input by setting the UI camera's event mask to 0 and closes the battle socket. It
    /// then hides the battle UI, fades for 1.5 seconds, exits, and restores the mask. That totals
    /// about 1.6 seconds, or about 4.6 with the end tips.
    /// </summary>
    IEnumerator ExitLevelDelay(float t)
    {
        SystemLoader.uiCamera.eventReceiverMask = 0;
        SocketFactory.DeleteBattleSocket();
        if (isBattleEndExit)
        {
            UIBattle.instance.ShowBattleEndTips();
            yield return new WaitForSeconds(3);
        }
        if (!TankPlayer.instance.IsAlive())
        {
            UIBattleDead.instance.ShowSelectTarget(false);
        }
        else
        {
            ShowBattleUI(false);
        }
        UIBattle.instance.ShowTankUI(false);
        yield return new WaitForSeconds(0.1f);
        screenfade2 = NGUITools.AddMissingComponent<ScreenFade2>(Camera.main.gameObject);
        screenfade2.fadeTime = 1.5f;
        screenfade2.Enable();
        yield return new WaitForSeconds(1.5f);
        // Keeps the camera object holding the fade alive across the scene load started by
        // ExitLevel.
        DontDestroyOnLoad(screenfade2.gameObject);
        ExitLevel(null);
        SystemLoader.uiCamera.eventReceiverMask = SystemLoader.uiCameraLayer;
        yield break;
    }

    /// <summary>
    /// Destroying the level object triggers OnDestroy and therefore the full teardown in Destroy.
    /// </summary>
    public static void ExitLevel()
    {
        if (instance != null && instance.gameObject != null)
        {
            Destroy(instance.gameObject);
        }
    }

    /// <summary>
    /// Disables the camera, aiming, battle UI and AI managers, and clears the scene tree and
    /// strategy points. It then either loads the main scene or, when the guide manager reports
    /// OnBattleEnd as true, only destroys the level object. It reads screenfade2, which
    /// ExitLevelDelay assigns.
    /// </summary>
    protected static void ExitLevel(ResManager.loadFinishCallback callback)
    {
        MirrorReflection mirror = GameObject.FindObjectOfType<MirrorReflection>();
        if (mirror != null)
        {
            GameObject.DestroyImmediate(mirror.gameObject);
        }

        if (Camera.main != null)
        {
            Camera.main.enabled = false;
        }
        if (UIAiming.Instance() != null)
        {
            UIAiming.Instance().enabled = false;
        }
        if (UIBattle.instance != null)
        {
            UIBattle.instance.enabled = false;
        }
        if (TankAIAreaManager.instance != null)
        {
            TankAIAreaManager.instance.enabled = false;
        }
        foreach (TankAIManager manager in GameObject.FindObjectsOfType<TankAIManager>())
        {
            manager.enabled = false;
        }

        Common.DestroyUnUsedUIs();
        SceneTree.Clear();
        SceneStragyPoint.scenePoints.Clear();

        if (!BattleGuideManager.OnBattleEnd())
        {
            Common.LoadMainScene();
        }
        else
        {
            Destroy(instance.gameObject);
        }
        if (screenfade2.gameObject)
        {
            Destroy(screenfade2.gameObject);
        }
    }

    public static void BackToUIMain()
    {
        SystemLoader.LoadScenerio(EScenario.main);
    }

    void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// Resets the shared static state the battle set up: server info, events, state, effect pools,
    /// socket, scene objects, handlers, player and lighting flags. It then restores the background
    /// music and the UI audio listener. instance is cleared last, and the guide manager may then
    /// load another battle.
    /// </summary>
    protected virtual void Destroy()
    {
        BattleServerInfoHandle.Destroy();
        BattleEvent.UnReg();
        SetState(BattleState.none);
        PoolObjectManager.effectPoolMap.Clear();
        SocketFactory.DeleteBattleSocket();
        SceneObjectList.ClearAll();
        poolManager.pools.Clear();
        poolManager = null;

        UnRegBattleEvent();

        PVP_NetHandler.UnRegister();

        UILoading.CompleteLoading = false;
        GlobalEffect.HasLightMapEffect = false;
        GlobalEffect.instance = null;
        TankPlayer.instance = null;

        SystemLoader.Instance.PlayBGM();
        SystemLoader.uiCamera.GetComponent<AudioListener>().enabled = true;

        instance = null;
        if(BattleGuideManager.OnBattleEnd()){
            BattleGuideManager.LoadBattle();
        }
    }

    //for damage panel
    protected Camera currentCamera;
    /// <summary>
    /// Stores the camera used for the damage panel.
    /// </summary>
    public void SetCurrentCamera(Camera cam)
    {
        currentCamera = cam;
    }

    /// <summary>
    /// none is the state outside a battle, and battling is set by OnBattleBegin.
    /// </summary>
    public enum BattleState
    {
        none,
        loading,
        battling,
    }
    /// <summary>
    /// Static, so it survives the component; Destroy resets it to none.
    /// </summary>
    public static BattleState currentState = BattleState.none;

    public static void SetState(BattleState st)
    {
        currentState = st;
    }

    public static BattleState GetState()
    {
        return currentState;
    }
}
