/*
 * Step in which the first AI tank shoots at the player while the fire button is shown and
 * highlighted. OnEvent turns each Guide_Fire event into a queued attack response plus a fire call.
 * It turns each Hit into a death response and, for hits on the player, module and pilot responses.
 * The base OnEvent still runs afterwards, so endEvent can advance the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleGuide2_5 : BattleGuideStepBase
{
    protected TankBase ai;
    protected int aiBulletOrder;

    public BattleGuide2_5(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    /// <summary>
    /// Calling base.Reg keeps the endEvent registration that advances the step.
    /// </summary>
    protected override void Reg()
    {
        DortaLix.EventManager.Instance.Reg(GameEventType.Hit, OnEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.Guide_Fire, OnEvent);
        base.Reg();
    }

    public override void UnReg()
    {
        DortaLix.EventManager.Instance.UnReg(GameEventType.Guide_Fire, OnEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.Hit, OnEvent);
        base.UnReg();
    }

    public override void Start()
    {
        // The coroutine runs on the level manager because this step is a plain class with no
        // coroutine support of its own.
        ai = BattlePlayerManager.GetPlayer((uint)BattleGuide.ai1ID).playerTank;
        LevelManagerBase.instance.StartCoroutine(AIAttack());

        UIBattle.instance.Btn_Fire.gameObject.SetActive(true);
        UIBattle.instance.Btn_Fire.transform.parent.gameObject.SetActive(true);

        UIBattleGuide.instance.ShowHighLight(UIBattle.instance.go_fire_joystick.transform, 200);

        // base.Start runs last, so events are registered only after the AI tank has been looked
        // up.
        base.Start();
    }

    public override void End()
    {
        UIBattleGuide.instance.HideHighLight();
        base.End();
    }

    /// <summary>
    /// Health is checked before each wait. While it is at least 0.8, the AI fires every 3 seconds;
    /// once it drops below, the loop ends and no further shots are made.
    /// </summary>
    IEnumerator AIAttack()
    {
        while (true)
        {
            if (TankPlayer.instance.GetHealth() < 0.8f)
            {
                break;
            }
            yield return new WaitForSeconds(3);
            ai.Fire();
        }
    }

    protected override void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.Guide_Fire:
                uint id = (uint)args[0];
                if (id == SysEnv.userID)
                {
                    // The player's shot is queued at order 0 against the first AI with the value
                    // 400.
                    BattleGuide.AddBulletAttack(SysEnv.userID, 0, BattleGuide.MakeBulletAttackRsp((int)SysEnv.userID, BattleGuide.ai1ID, 400));
                    BattleGuide.PlayerFire((uint)args[0], 0);
                }
                else if (id != SysEnv.userID)
                {
                    // AI shots get increasing orders: the first AI shot uses 0, the second uses 1,
                    // and so on.
                    BattleGuide.AddBulletAttack((uint)BattleGuide.ai1ID, aiBulletOrder, BattleGuide.MakeBulletAttackRsp(BattleGuide.ai1ID, (int)SysEnv.userID, 300));
                    BattleGuide.PlayerFire((uint)args[0], aiBulletOrder);
                    ++aiBulletOrder;
                }
                break;
            case GameEventType.Hit:
                uint attackerID = (uint)args[0];
                uint targetID = (uint)args[1];
                // Index 5 of the Hit arguments carries the target's remaining health, and zero
                // triggers a death response.
                int health = (int)args[5];
                if (health == 0)
                {
                    BattleGuide.CallDeadRsp((int)attackerID, (int)targetID);
                }

                if (targetID == SysEnv.userID)
                {
                    BattleGuide.CallBattleTankModuleRsp((int)SysEnv.userID, 4, 2);
                    BattleGuide.CallBattlePilotRsp((int)SysEnv.userID, 2, 2);
                }
                break;
        }
        base.OnEvent(ev, args);
    }
}
