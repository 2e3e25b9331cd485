/*
 * Step that adds the first battle item and highlights its slot. It advances when the player uses
 * that item, after putting it on cooldown and sending a pilot response.
 */
using UnityEngine;
public class BattleGuide3_2 : BattleGuideStepBase
{
    public BattleGuide3_2(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void OnUseBattleItem(int index)
    {
        if (index == 0)
        {
            // The cooldown ends 90 past the current server time; for example, a server time of
            // 1000 gives 1090.
            BattleGuide.battleItems[0].cd = 90 + (int)SysEnv.logicSrvTime;
            BattleGuide.CallBattlePilotRsp((int)SysEnv.userID, 2, 0);
            BattleGuide.RunNext();
        }
    }

    public override void Start()
    {
        // The item is added before the highlight looks up grid child 0.
        BattleGuide.AddBattleItem(0, 1, 2);
        UIBattleGuide.instance.ShowHighLight(UIBattle.instance.battleItemGrid.transform.GetChild(0).transform, 95, true);
        base.Start();
    }

    public override void End()
    {
        base.End();
    }

    protected override void OnEvent(GameEventType ev, object[] args)
    {
        base.OnEvent(ev, args);
    }
}
