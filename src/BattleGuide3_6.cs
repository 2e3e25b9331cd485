/*
 * Step in which the player snipes at the second AI tank, and the guide advances on the second Hit
 * event. Player shots become queued attack responses against that tank, while AI fire events are
 * ignored. The hit counter belongs to each instance and starts at zero.
 */
using UnityEngine;
public class BattleGuide3_6 : BattleGuideStepBase
{
    protected TankBase ai;
    protected int hit;
    public BattleGuide3_6(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) :
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void End()
    {
        UIBattleGuide.instance.HideHighLight();
        base.End();
    }

    public override void Start()
    {
        base.Start();
        ai = BattlePlayerManager.GetPlayer((uint)BattleGuide.ai2ID).playerTank;
        ai.SetRenderable(true);
        ai.GetComponent<Rigidbody>().isKinematic = false;
        ai.GetComponent<TankBase>().enabled = true;

        UIBattle.instance.Go_BtnSnipe.gameObject.SetActive(true);
        UIBattleGuide.instance.ShowHighLight(UIBattle.instance.Go_BtnSnipe.transform, 150);
    }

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

    protected override void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.Hit:
                // Every Hit event counts, whoever fired or was hit. The check uses equality, so
                // only the second hit advances and later hits do not.
                ++hit;
                if (hit == 2)
                {
                    BattleGuide.RunNext();
                }
                break;
            case GameEventType.Guide_Fire:
                uint id = (uint)args[0];
                if (id == SysEnv.userID)
                {
                    // The extra arguments 0 and 1 are passed to the attack response as they stand.
                    BattleGuide.AddBulletAttack(SysEnv.userID, 0, BattleGuide.MakeBulletAttackRsp((int)SysEnv.userID, BattleGuide.ai2ID, 0, 1));
                    BattleGuide.PlayerFire((uint)args[0], 0);
                }
                break;
        }
        // The base handler still runs, so endEvent can also advance the step.
        base.OnEvent(ev, args);
    }
}
