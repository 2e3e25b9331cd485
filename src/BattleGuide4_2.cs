/// <summary>
/// Final step that shows the end panel before the base shows the title and registers the end event.
/// </summary>
public class BattleGuide4_2 : BattleGuideStepBase
{
    public BattleGuide4_2(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {
    }

    public override void Start()
    {
        UIBattleGuide.instance.endPanel.SetActive(true);
        base.Start();
    }
}
