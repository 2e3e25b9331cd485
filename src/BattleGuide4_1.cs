/*
 * Step that brings the third AI tank into play and keeps it driving a patrol loop while the player
 * shoots at it. Update drives an ActionMove each frame and, when it reports done, plans a new loop
 * around the tank's current spot. Event handling matches the earlier firing steps: player shots
 * become queued attacks on this tank, responses for hit areas 3 or 0 are made harmless, and zero
 * health yields a death response.
 */
using System.Collections.Generic;
using UnityEngine;
public class BattleGuide4_1 : BattleGuideStepBase
{
    TankBase ai;
    ActionMove am;
    List<Vector3> moveList = new List<Vector3>();
    public BattleGuide4_1(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify)
        :
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    /// <summary>
    /// Plans five points 30 units out along the tank's current axes: ahead, to the right, behind,
    /// to the left, then back to the start. A tank at the origin facing +z gets (0,0,30), (30,0,0),
    /// (0,0,-30), (-30,0,0) and (0,0,0).
    /// </summary>
    void Callback()
    {
        // The list is reused, so it is cleared before refilling.
        moveList.Clear();
        moveList.Add(ai.transform.position + ai.transform.forward * 30);
        moveList.Add(ai.transform.position + ai.transform.right * 30);
        moveList.Add(ai.transform.position - ai.transform.forward * 30);
        moveList.Add(ai.transform.position - ai.transform.right * 30);
        moveList.Add(ai.transform.position);
        am.SetDestination(moveList, false);
    }

    public override void Start()
    {
        BattlePlayer p = BattlePlayerManager.GetPlayer((uint)BattleGuide.ai3ID);
        ai = p.playerTank;
        TankPlayer.instance.view.finalLightList.Add(p);
        ai.SetRenderable(true);
        ai.GetComponent<Rigidbody>().isKinematic = false;
        ai.GetComponent<TankBase>().enabled = true;
        // The as cast yields null if the tank is not a TankAIGuide.
        am = new ActionMove(ai as TankAIGuide);
        base.Start();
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

    /// <summary>
    /// Start must run before Update, since am is created there. Until am reports done, this class
    /// sets no route; each time it does, Callback replans from wherever the tank stopped.
    /// </summary>
    public override void Update ()
    {
        am.Do();
        am.Update();
        if (am.done)
        {
            Callback();
        }
        base.Update();
    }

    protected override void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.Guide_Fire:
                uint id = (uint)args[0];
                if (id == SysEnv.userID)
                {
                    BattleGuide.AddBulletAttack(SysEnv.userID, 0, BattleGuide.MakeBulletAttackRsp((int)SysEnv.userID, BattleGuide.ai3ID, 300));
                    BattleGuide.PlayerFire((uint)args[0], 0);
                }
                break;
            case GameEventType.Guide_AttackRes:
                Message.BattleAttackRsp rsp = (Message.BattleAttackRsp)args[0];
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
}
