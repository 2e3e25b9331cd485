/*
 * Registers static handlers for the battle's spotting messages in Awake and records the local
 * tank. In Start it shows friendly tanks, hides enemies and starts a coroutine that drives every
 * registered PlayerViewTester, one Test call per frame. Server light lists are merged into each
 * tank's view and radio parts, and then each living tank with a radio recomputes its shared and
 * final lists. The player, the tester list and the first-enemy flag are static, reset in Awake and
 * OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DortaLix;
using Message;
using Struct;
/// <summary>
/// Orders tanks by depth along the main camera's forward axis, nearer first. A null tank sorts
/// before any tank, and all tanks compare equal when there is no main camera. Example: camera-space
/// z of 5 against 12 gives -1.
/// </summary>
public class TankDistCompare : IComparer<TankBase>
{

    public TankDistCompare()
    {
    }

    public int Compare(TankBase x, TankBase y)
    {
        if (Camera.main == null) {
            return 0;
        }

        if (x == null) {
            if (y == null) {
                return 0;
            } else {
                return -1;
            }
        }

        if (y == null) {
            return 1;
        }
        Vector3 vx = Camera.main.transform.InverseTransformPoint(x.transform.position);
        Vector3 vy = Camera.main.transform.InverseTransformPoint(y.transform.position);

        int retval = 0;
        if (vx.z < vy.z) {
            retval = -1;
        }

        if (vx.z > vy.z) {
            retval = 1;
        }
        return retval;
    }
}

public class PlayerViewManagement : MonoBehaviour
{

    protected static TankBase player;
    protected float nextUpdateTime;
    protected static List<PlayerViewTester> testers = new List<PlayerViewTester>();
    public static bool actived = true;
    // Whether this battle has spotted an enemy yet: the first one is the guide's cue.
    protected static bool enemyDetected;

    public static void AddViewTester(PlayerViewTester pvt)
    {
        testers.Add(pvt);
    }

    // 接收发现目标
    public static void OnRecvLightTank(BattleLightTankRsp p)
    {
        // If the named player is the local tank, the local player has been spotted. Otherwise that
        // tank joins the discovered list, and only the first one per battle fires the guide event.
        BattlePlayer other = BattlePlayerManager.GetPlayer((uint)p.lightUid);
        if (other != null) {
            if (other.playerTank == player) {
                BattleSoundManager.PlayDiscoverAlarm();
                Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerSpotted);
                UIBattle.instance.Lightened();
            } else {
                UIBattle.instance.AddDiscover(other.playerTank.data);
                if (!enemyDetected) {
                    enemyDetected = true;
                    UIBattleGuideSimple.FireEvent(GameEventType.PlayerFirstEnemyDetected);
                }
            }
        }

    }

    public static void OnRecvLightInfo(BattleLightInfoRsp p)
    {
        for (int i = 0; i < p.light.Count; i++) {
            ServerLightTankInfo lightInfo = p.light[i];
            BattlePlayer owner = BattlePlayerManager.GetPlayer((uint)lightInfo.uid);
            if (owner == null) {
                continue;
            }
            // The tank's own id and its radio ids are appended to the server's list in place, so
            // the view receives them too.
            lightInfo.lightUid.Add(lightInfo.uid);
            lightInfo.lightUid.AddRange(lightInfo.radioUid);
            owner.playerTank.view.UpdateLightList(lightInfo.lightUid);
            owner.playerTank.part_radio.SetRaios(lightInfo.radioUid);
        }
        // This runs only after every owner's list is updated, so shared light uses this message's
        // complete data. Dead tanks and tanks without a radio part are skipped.
        foreach (BattlePlayer pl in BattlePlayerManager.players.Values) {
            if (pl.playerTank != null && pl.playerTank.IsAlive() && pl.playerTank.part_radio != null) {
                pl.playerTank.part_radio.UpdateShareLight();
                pl.playerTank.view.UpdateFinalLightList();
            }
        }
    }

    void Awake()
    {
        Proto.delegate_BattleLightTankRsp = OnRecvLightTank;
        Proto.delegate_BattleLightInfoRsp = OnRecvLightInfo;
        // Static, so it must be cleared for each new battle.
        enemyDetected = false;

        // Set here because Init, called from Start, reads the player's group.
        SetPlayer(TankPlayer.instance);
    }

    void Start()
    {
        Init();
        StartCoroutine(UpdateViewTesters());
    }

    IEnumerator UpdateViewTesters()
    {
        // Yields once per outer pass. Testers on dead tanks are skipped without using a frame.
        while (true) {
            yield return null;
            if (actived) {
                for (int i = 0; i < testers.Count; i++) {
                    PlayerViewTester pvt = testers[i];
                    if (pvt.tank.IsAlive()) {
                        // A tester with N enemy targets takes N frames, since Test checks one
                        // target and returns true only after the last.
                        while (!pvt.Test()) {
                            // 一帧只测试一个
                            yield return null;
                        }
                    }
                }
            }
        }
    }

    public static bool IsBehind(TankBase tb)
    {
        if (tb != null && tb.transform != null && Camera.main != null) {
            Vector3 pos = tb.transform.position;
            // Moving the target to camera height keeps its vertical offset out of the test. A
            // missing tank, transform or camera gives false.
            pos.y = Camera.main.transform.position.y;
            Vector3 relative = Camera.main.transform.InverseTransformPoint(pos);
            if (relative.z < 0) {
                return true;
            }
            return false;
        }
        return false;
    }



    private void Init()
    {
        // Same-group players, the local one included, become lights for the local view and stay
        // visible, while enemies start hidden.
        foreach (BattlePlayer b in BattlePlayerManager.players.Values) {
            if (b.group == player.GetGroup()) {
                player.view.AddLight(b);
                b.playerTank.SetRenderable(true);
            } else {
                b.playerTank.SetRenderable(false);
            }
        }
    }

    public static void SetPlayer(TankBase tb)
    {
        player = tb;
    }

    private void UpdatePlayerView()
    {
        foreach (BattlePlayer b in BattlePlayerManager.players.Values) {
            // Tanks in the final light list render and show on the minimap, and the local player
            // is also highlighted there. All others are hidden on both.
            if (player.view.finalLightList.Contains(b)) {
                if (MiniMap.instance!=null) {
                    if(player.player==b){
                        MiniMap.instance.SetHightLight(b.id);
                    }
                    MiniMap.instance.ShowPlayer(b.id, true);
                }
                b.playerTank.SetRenderable(true);
            } else {
                b.playerTank.SetRenderable(false);
                if (MiniMap.instance!=null) {
                    MiniMap.instance.ShowPlayer(b.id, false);
                }
            }
        }
    }

    void OnDestroy()
    {
        // Cleared so later messages are not dispatched here, and the static list drops this
        // battle's testers.
        Proto.delegate_BattleLightTankRsp = null;
        Proto.delegate_BattleLightInfoRsp = null;

        testers.Clear();
    }

}
