/*
 * Gives each tank a tester that registers with PlayerViewManagement, targets the other team and
 * checks one enemy per Test call, using one reusable record per enemy slot. After the last enemy
 * in the team list, the records are sent in one batch and the cycle restarts at index 0. A
 * record's state is 0 within 50 units or with a clear line, 1 when a Bush-tagged collider blocks
 * the line, and 2 when something else blocks it or the enemy is beyond view range.
 */
using System.Collections.Generic;
using UnityEngine;

using Message;
using Struct;

public class PlayerViewTester : MonoBehaviour
{
    public TankBase tank;
    protected int targetGroup;
    protected int testOnLayer;
    protected int idx;
    protected RaycastHit hit = new RaycastHit();
    protected List<ClientLightTankInfo> result = new List<ClientLightTankInfo>();
    protected List<ClientLightTankInfo> buffer = new List<ClientLightTankInfo>();

    void Start()
    {
        PlayerViewManagement.AddViewTester(this);

        // Slot i is reused for the enemy at team index i.
        for (int i = 0; i < 7; i++) {
            buffer.Add(new ClientLightTankInfo());
        }

        tank = gameObject.GetComponent<TankBase>();
        // Group "0" targets team 1, and any other group targets team 0.
        if (tank.GetGroup() == "0") {
            targetGroup = 1;
        } else {
            targetGroup = 0;
        }
        // Excludes tank and tree layers, so only other geometry can block the linecast.
        testOnLayer = ~(1 << LayerMask.NameToLayer("Tank") | 1 << LayerMask.NameToLayer("LockedTank") | 1 << LayerMask.NameToLayer("PlayerTank") | 1 << LayerMask.NameToLayer("Tree"));
    }

    /// <summary>
    /// Test this instance.
    /// </summary>
    /// <returns><c>true</c>, when all tanks have been tested, <c>false</c> otherwise.</returns>
    public bool Test()
    {
        List<BattlePlayer> players = BattlePlayerManager.GetTeamPlayers(targetGroup);
        Test(players[idx], idx);
        // 每帧每个车辆只检查所有坦克中的一个
        if (idx == players.Count - 1) {
            idx = 0;
            // The local tank reports under id 0, others under their player id. Dead enemies add no
            // record, and an empty batch is not sent.
            if(tank.isPlayer){
                if(result.Count>0){
                    UpBattle.SendTestLight(0,result);
                }
            }else{
                if(result.Count>0){
                    UpBattle.SendTestLight((int)tank.GetPlayerID(),result);
                }
            }
            result.Clear();
            return true;
        }
        idx++;
        return false;
    }

    protected void Test(BattlePlayer target, int i)
    {
        if (target.playerTank.IsAlive()) {
            // Both ends sit 2 units above the turret points.
            Vector3 p1 = tank.dummy_paota.position + Vector3.up * 2f;
            Vector3 p2 = target.playerTank.dummy_paota.position + Vector3.up * 2f;

            ClientLightTankInfo li = buffer[i];
            byte lastState = li.hideObject;

            float dis = Vector3.Distance(p1, p2);
            // 检查几种情况有无被阻挡
            if (dis < tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_View)) {
    
                if (dis <= 50) {
                    li.hideObject = 0;
                } else if (Physics.Linecast(p1, p2, out hit, testOnLayer)) {
                    if (hit.collider.gameObject.tag == "Bush") {
                        li.hideObject = 1;
                        // 状态 0:清晰, 1:矮小，2:模糊
                    } else {
                        li.hideObject = 2;
                    }
                } else {
                    li.hideObject = 0;
                }
            } else {
                li.hideObject = 2;
            }
            li.uid = (int)target.id;
            result.Add(li);
        }
    }
}
