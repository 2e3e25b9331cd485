/// <summary>
/// Tutorial step that only shows its title and advances after the inherited delay.
/// </summary>
public class BattleGuide3_1 : BattleGuideDelayShow
{
    public BattleGuide3_1(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {
        
    }
}
