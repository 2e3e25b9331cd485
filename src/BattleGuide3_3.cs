/*
 * Step that adds the second battle item and highlights its slot. On its use, the step sets its
 * cooldown, resends the whole item list and sends a tank module response, then advances.
 */
using UnityEngine;
public class BattleGuide3_3 : BattleGuideStepBase
{
    public BattleGuide3_3(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void OnUseBattleItem(int index)
    {
        if (index == 1)
        {
            // Same cooldown rule as the first item: server time plus 90.
            BattleGuide.battleItems[1].cd = 90 + (int)SysEnv.logicSrvTime;
            BattleGuide.CallBattleItemRsp(BattleGuide.battleItems);
            BattleGuide.CallBattleTankModuleRsp((int)SysEnv.userID, 4, 0);
            BattleGuide.RunNext();
        }
    }

    public override void Start()
    {
        BattleGuide.AddBattleItem(1, 1, 3);
        UIBattleGuide.instance.ShowHighLight(UIBattle.instance.battleItemGrid.transform.GetChild(1).transform, 95, true);
        base.Start();
    }

    public override void End()
    {
        // End hides the square highlight as well as the regular one before the base records
        // progress.
        UIBattleGuide.instance.hightLight_square.gameObject.SetActive(false);
        UIBattleGuide.instance.HideHighLight(true);
        base.End();
    }

    protected override void OnEvent(GameEventType ev, object[] args)
    {
        base.OnEvent(ev, args);
    }
}
