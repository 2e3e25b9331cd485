/*
 * Step that reveals the second AI tank by activating its object and tank component and adding it
 * to the view's light list. It then shows and highlights the snipe button, and leaves advancing to
 * the base endEvent.
 */
using UnityEngine;
public class BattleGuide3_5 : BattleGuideStepBase
{
    protected TankBase ai;
    public BattleGuide3_5(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) :
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void End()
    {
        base.End();
    }

    public override void Start()
    {
        base.Start();
        BattlePlayer p = BattlePlayerManager.GetPlayer((uint)BattleGuide.ai2ID);
        ai = p.playerTank;
        TankPlayer.instance.view.finalLightList.Add(p);
        ai.SetRenderable(true);
        ai.gameObject.SetActive(true);
        ai.GetComponent<TankBase>().enabled = true;

        UIBattle.instance.Go_BtnSnipe.gameObject.SetActive(true);
        UIBattleGuide.instance.ShowHighLight(UIBattle.instance.Go_BtnSnipe.transform, 150);
    }
}
