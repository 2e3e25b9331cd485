using System.Collections.Generic;
using UnityEngine;
using DortaLix;
using Message;

/// <summary>
/// The battle server's replies during a battle, turned into what the level shows (it lives on the
/// level's object from LevelManagerBase.Init until UnRegister at the level's end):
/// - the count down before the start (BattleWaitStateRsp: UI_Prewar, loading screen closed), the
///   start (BattleStartStateRsp: BattleStart event) and the end (BattleFinishedStateRsp: BattleEnd
///   event, then the level is left showing the end tips);
/// - shots (PlayerFireRsp: shell flown from the gun, sound, the shooter's reload, ammo count;
///   PlayerFire for the local player), hits (BattleAttackRsp: Hit event on a tank, or a ground hit
///   effect and sound), deaths (BattlePlayerDeadRsp: PlayerDead event), kill counts
///   (BattleKillInfoRsp);
/// - the local player's items (BattleUseItemRsp) and shell type (BattleChangeBulletRsp);
/// - tank attributes the server changes: attribute updates, burning and ammo blasts (Hp among
///   them goes through SetHP; Hp given back to a destroyed tank revives it at its start point).
/// The offline guide feeds the same handlers through the Proto delegates.
/// SendBattleScore is the HUD's record button: the team rosters are brought up to date and
/// switched between their detailed and short layout.
/// </summary>
public class PVP_NetHandler : MonoBehaviour
{
    public static PVP_NetHandler instance;

    // True once the count down before the battle is over (the battle has started).
    public bool isCountDownOver;

    // Length of the ray along the gun that finds where a shell of a shot will land.
    private const float FireRange = 2000f;
    // Speed of a shell whose reply gives none (the offline guide flies its shells at this speed).
    private const float DefaultBulletSpeed = 300f;

    private static bool registered;

    void Awake()
    {
        instance = this;
        isCountDownOver = LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling;
        Register();
    }

    void OnDestroy()
    {
        UnRegister();
    }

    private static void Register()
    {
        if (registered)
        {
            return;
        }
        registered = true;
        Proto.delegate_BattleWaitStateRsp += OnBattleWaitState;
        Proto.delegate_BattleStartStateRsp += OnBattleStartState;
        Proto.delegate_BattleFinishedStateRsp += OnBattleFinishedState;
        Proto.delegate_PlayerFireRsp += OnPlayerFire;
        Proto.delegate_BattleAttackRsp += OnBattleAttack;
        Proto.delegate_BattlePlayerDeadRsp += OnBattlePlayerDead;
        Proto.delegate_BattleKillInfoRsp += OnBattleKillInfo;
        Proto.delegate_BattleUseItemRsp += OnBattleUseItem;
        Proto.delegate_BattleChangeBulletRsp += OnBattleChangeBullet;
        Proto.delegate_BattleTankAttrChangeRsp += OnBattleTankAttrChange;
        Proto.delegate_BattleTankFireRsp += OnBattleTankFire;
        Proto.delegate_BattleTankBlastRsp += OnBattleTankBlast;
        Proto.delegate_BattleNotExistsRsp += OnBattleNotExists;
    }

    /// <summary>
    /// Takes the handlers off the battle replies (at the level's end).
    /// </summary>
    public static void UnRegister()
    {
        if (registered)
        {
            registered = false;
            Proto.delegate_BattleWaitStateRsp -= OnBattleWaitState;
            Proto.delegate_BattleStartStateRsp -= OnBattleStartState;
            Proto.delegate_BattleFinishedStateRsp -= OnBattleFinishedState;
            Proto.delegate_PlayerFireRsp -= OnPlayerFire;
            Proto.delegate_BattleAttackRsp -= OnBattleAttack;
            Proto.delegate_BattlePlayerDeadRsp -= OnBattlePlayerDead;
            Proto.delegate_BattleKillInfoRsp -= OnBattleKillInfo;
            Proto.delegate_BattleUseItemRsp -= OnBattleUseItem;
            Proto.delegate_BattleChangeBulletRsp -= OnBattleChangeBullet;
            Proto.delegate_BattleTankAttrChangeRsp -= OnBattleTankAttrChange;
            Proto.delegate_BattleTankFireRsp -= OnBattleTankFire;
            Proto.delegate_BattleTankBlastRsp -= OnBattleTankBlast;
            Proto.delegate_BattleNotExistsRsp -= OnBattleNotExists;
        }
        instance = null;
    }

    /// <summary>
    /// The HUD's record button: refreshes both team rosters and toggles their detailed layout.
    /// </summary>
    public static void SendBattleScore()
    {
        if (UIBattle.instance == null)
        {
            return;
        }
        UIBattle.instance.playerKillGroup.UpdateInfs();
        UIBattle.instance.enemyKillGroup.UpdateInfs();
        UIBattle.instance.playerKillGroup.Tween(null);
    }

    #region battle state

    private static void OnBattleWaitState(BattleWaitStateRsp p)
    {
        if (instance != null)
        {
            instance.isCountDownOver = false;
        }
        BattleLoading._Destroy();
        if (UI_Prewar.instance != null)
        {
            UI_Prewar.instance.SetCountDown(p.remainTime);
        }
        BattleSoundManager.PlayWaitTimer(p.remainTime);
    }

    private static void OnBattleStartState(BattleStartStateRsp p)
    {
        if (BattleServerInfoHandle.battleInfos != null)
        {
            BattleServerInfoHandle.battleInfos.state = 2;
        }
        if (LevelManagerBase.instance == null || LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling)
        {
            return;
        }
        BattleLoading._Destroy();
        LevelManagerBase.instance.OnBattleEvent(GameEventType.BattleStart, null);
    }

    private static void OnBattleFinishedState(BattleFinishedStateRsp p)
    {
        EventManager.Instance.FireEvent(GameEventType.BattleEnd, (int)p.winGroup, (int)p.winType);
        if (LevelManagerBase.instance != null)
        {
            LevelManagerBase.OnExitLevel(true);
        }
    }

    private static void OnBattleNotExists(BattleNotExistsRsp p)
    {
        if (LevelManagerBase.instance != null)
        {
            LevelManagerBase.OnExitLevel(false);
        }
    }

    #endregion

    #region fire and hits

    private static void OnPlayerFire(PlayerFireRsp p)
    {
        TankBase tank = LevelManagerBase.GetPlayerTank((uint)p.attackerId);
        if (tank == null || !tank.IsAlive())
        {
            return;
        }
        int bulletType = p.bulletType;
        tank.bullets[bulletType] = p.bulletNum;
        if (tank.turret != null)
        {
            tank.turret.UpdateCD();
            ATurret turret = tank.turret as ATurret;
            if (turret != null)
            {
                turret.PostFire();
            }
        }
        BattleSoundManager.PlayFire(tank, tank.transform);
        FlyShell(tank, p);

        if (tank == TankPlayer.instance)
        {
            if (BattlePlayer.self != null)
            {
                foreach (Struct.BattleBullet b in BattlePlayer.self.pro.bullet)
                {
                    if (b.type == bulletType)
                    {
                        b.num = p.bulletNum;
                    }
                }
            }
            EventManager.Instance.FireEvent(GameEventType.PlayerFire, (uint)p.attackerId);
            EventManager.Instance.FireEvent(GameEventType.PlayerBulletUpdate, bulletType, (int)p.bulletNum);
        }
    }

    // The shell leaves the gun along the shot's direction (the gun's own when the reply has none)
    // and flies to what the ray along it meets. A tank this client drives (the player, its own AI)
    // gets a shell that reports its hit; any other a shell that only shows the shot.
    private static void FlyShell(TankBase tank, PlayerFireRsp p)
    {
        Transform gun = tank.GetDummy("d_paoguan");
        if (gun == null)
        {
            return;
        }
        Vector3 dir = new Vector3(Common.PVP_ConvertFloat(p.dirX), Common.PVP_ConvertFloat(p.dirY), Common.PVP_ConvertFloat(p.dirZ));
        if (dir == Vector3.zero)
        {
            dir = gun.forward;
        }
        dir.Normalize();
        Vector3 from = gun.position;
        Vector3 endPos = from + dir * FireRange;
        TankBase target = null;
        RaycastHit hit;
        if (Physics.Linecast(from, endPos, out hit, LevelManagerBase.attackLayer))
        {
            endPos = hit.point;
            if (hit.collider != null)
            {
                target = hit.collider.GetComponentInParent<TankBase>();
            }
        }
        float speed = Common.PVP_ConvertFloat(p.bulletSpeed);
        if (speed <= 0)
        {
            speed = DefaultBulletSpeed;
        }
        if (tank.isPlayer || tank.isAI)
        {
            TankFactory.CreateBullet(tank, p.bulletType, p.bulletOrder, endPos, speed);
        }
        else
        {
            TankFactory.CreateOnlineBullet(tank, target, p.bulletType, p.bulletOrder, endPos, speed);
        }
    }

    /// <summary>
    /// A tank hit becomes the Hit event (shooter, target, damage ×100, shot type, shell type, the
    /// target's Hp ×100 after the hit, the hit point in the target's space). A hit on anything else
    /// shows the ground hit effect and its sound at the (world) hit point.
    /// </summary>
    private static void OnBattleAttack(BattleAttackRsp p)
    {
        Vector3 point = new Vector3(Common.PVP_ConvertFloat(p.x), Common.PVP_ConvertFloat(p.y), Common.PVP_ConvertFloat(p.z));
        if (LevelManagerBase.GetPlayerTank((uint)p.targetID) != null)
        {
            EventManager.Instance.FireEvent(GameEventType.Hit, (uint)p.attackerID, (uint)p.targetID, p.damage, p.shootType, p.bulletType, p.Hp, point);
            return;
        }
        TankBase attacker = LevelManagerBase.GetPlayerTank((uint)p.attackerID);
        if (attacker != null)
        {
            PoolTankEffectSpawner.SpawnEffect(attacker, TankEffectType.hitGround, point, Quaternion.identity);
            BattleSoundManager.PlayHitObject(attacker, point, p.objectType, p.bulletType);
        }
    }

    private static void OnBattlePlayerDead(BattlePlayerDeadRsp p)
    {
        EventManager.Instance.FireEvent(GameEventType.PlayerDead, p.deadUid, p.killUid);
    }

    private static void OnBattleKillInfo(BattleKillInfoRsp p)
    {
        for (int i = 0; i < p.info.Count; i++)
        {
            BattlePlayer player = BattlePlayerManager.GetPlayer((uint)p.info[i].uid);
            if (player != null)
            {
                player.killNum = p.info[i].num;
            }
        }
        if (UIBattle.instance != null)
        {
            UIBattle.instance.playerKillGroup.UpdateInfs();
            UIBattle.instance.enemyKillGroup.UpdateInfs();
        }
    }

    #endregion

    #region the player's items and shells

    private static void OnBattleUseItem(BattleUseItemRsp p)
    {
        if (BattlePlayer.self != null)
        {
            BattlePlayer.self.pro.items = p.items;
        }
        EventManager.Instance.FireEvent(GameEventType.BattleItemUseRsp, p);
    }

    private static void OnBattleChangeBullet(BattleChangeBulletRsp p)
    {
        int num = 0;
        if (BattlePlayer.self != null)
        {
            BattlePlayer.self.pro.bulletType = p.type;
            if (p.bullets.Count > 0)
            {
                BattlePlayer.self.pro.bullet = p.bullets;
            }
        }
        TankBase tank = TankPlayer.instance;
        if (tank != null)
        {
            tank.currentBulletType = p.type;
            for (int i = 0; i < p.bullets.Count; i++)
            {
                tank.bullets[p.bullets[i].type] = p.bullets[i].num;
            }
            num = tank.BulletRemain(p.type);
        }
        EventManager.Instance.FireEvent(GameEventType.PlayerBulletTypeChange, p.type, num);
    }

    #endregion

    #region tank attributes

    private static void OnBattleTankAttrChange(BattleTankAttrChangeRsp p)
    {
        ApplyAttrs(p.uid, 0, p.attr);
    }

    private static void OnBattleTankFire(BattleTankFireRsp p)
    {
        ApplyAttrs(p.uid, p.attackID, p.attr);
    }

    private static void OnBattleTankBlast(BattleTankBlastRsp p)
    {
        ApplyAttrs(p.uid, p.attackID, p.attr);
    }

    // Hp goes through SetHP (blood bar, hit smoke, who hit last); any other attribute straight into
    // the tank's data. Hp given back to a destroyed tank is its revive.
    private static void ApplyAttrs(int uid, int attackerId, List<Struct.TankAttrPair> attrs)
    {
        TankBase tank = LevelManagerBase.GetPlayerTank((uint)uid);
        if (tank == null)
        {
            return;
        }
        TankBase attacker = attackerId != 0 ? LevelManagerBase.GetPlayerTank((uint)attackerId) : null;
        for (int i = 0; i < attrs.Count; i++)
        {
            TankAttrEnum key = (TankAttrEnum)attrs[i].key;
            if (key == TankAttrEnum.TANK_PRO_Hp)
            {
                bool dead = !tank.IsAlive();
                tank.SetHP(attrs[i].value, attacker);
                if (dead && attrs[i].value > 0)
                {
                    Revive(tank);
                }
            }
            else
            {
                tank.dataManager.UpdateRuntimeData(key, (long)attrs[i].value);
            }
        }
    }

    // The wreck (hidden some seconds after its death) is shown again, and the PlayerRevive event
    // puts the tank back at its start point (the level, the death screen and the minimap take it).
    private static void Revive(TankBase tank)
    {
        BattlePlayer player = BattlePlayerManager.GetPlayer(tank.GetPlayerID());
        Vector3 pos = new Vector3(Common.PVP_ConvertFloat(player.basic.x), 0, Common.PVP_ConvertFloat(player.basic.z));
        pos.y = Common.GetTerrainHeight(pos) + 1f;
        tank.gameObject.SetActive(true);
        if (tank.tankUI != null)
        {
            tank.tankUI.gameObject.SetActive(true);
        }
        EventManager.Instance.FireEvent(GameEventType.PlayerRevive, tank.GetPlayerID(), pos);
    }

    #endregion
}
