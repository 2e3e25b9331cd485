/*
 * Step in which the player fires at the second AI tank. Player Guide_Fire events become queued
 * attack responses, and responses for hit areas 3 or 0 are rewritten to deal no damage. A Hit
 * reporting zero health produces a death response. These event types are registered alongside the
 * base endEvent, whose handling still runs at the end of OnEvent.
 */
using UnityEngine;

public class BattleGuide3_10 : BattleGuideStepBase
{
    public BattleGuide3_10(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify)
        :
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    protected override void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.Guide_Fire:
                uint id = (uint)args[0];
                if (id == SysEnv.userID)
                {
                    // Only the player's own shots are handled; AI fire events are ignored during
                    // this step.
                    BattleGuide.AddBulletAttack(SysEnv.userID, 0, BattleGuide.MakeBulletAttackRsp((int)SysEnv.userID, BattleGuide.ai2ID, 300));
                    BattleGuide.PlayerFire((uint)args[0], 0);
                }
                break;
            case GameEventType.Guide_AttackRes:
                Message.BattleAttackRsp rsp = (Message.BattleAttackRsp)args[0];
                // Responses for any other hit area pass through unchanged.
                if (rsp.hitArea == 3 || rsp.hitArea == 0)
                {
                    rsp.damage = 0;
                    rsp.Hp = BattlePlayerManager.GetPlayer((uint)rsp.targetID).playerTank.currentHP * 100; //防止阵亡
                    rsp.shootType = 1;
                }
                break;
            case GameEventType.Hit:
                uint attackerID = (uint)args[0];
                uint targetID = (uint)args[1];
                int health = (int)args[5];
                if (health == 0)
                {
                    BattleGuide.CallDeadRsp((int)attackerID, (int)targetID);
                }
                break;
        }
        base.OnEvent(ev, args);
    }

    protected override void Reg()
    {
        DortaLix.EventManager.Instance.Reg(GameEventType.Hit, OnEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.Guide_Fire, OnEvent);
        DortaLix.EventManager.Instance.Reg(GameEventType.Guide_AttackRes, OnEvent);
        base.Reg();
    }

    public override void UnReg()
    {
        DortaLix.EventManager.Instance.UnReg(GameEventType.Guide_Fire, OnEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.Hit, OnEvent);
        DortaLix.EventManager.Instance.UnReg(GameEventType.Guide_AttackRes, OnEvent);
        base.UnReg();
    }
}
