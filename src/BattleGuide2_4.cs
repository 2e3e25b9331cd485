/*
 * Step that brings the first AI tank into play. Start adds its player to the view's light list,
 * makes it renderable, hands it to physics and enables its tank component. It has no exit check of
 * its own, so only the base endEvent advances it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleGuide2_4 : BattleGuideStepBase
{
    List<Struct.BattleItem> list = new List<Struct.BattleItem>();
    public BattleGuide2_4(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
        base(ev, title, sub, idx, completePercent, completeNotify)
	{

	}

    public override void Start()
    {
        base.Start();
        BattlePlayer p = BattlePlayerManager.GetPlayer((uint)BattleGuide.ai1ID);
        TankBase ai2 = p.playerTank;
        TankPlayer.instance.view.finalLightList.Add(p);
        ai2.SetRenderable(true);
        ai2.GetComponent<Rigidbody>().isKinematic = false;
        ai2.GetComponent<TankBase>().enabled = true;
    }

    public override void End()
    {
        base.End();
    }
}
