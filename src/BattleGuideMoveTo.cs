/*
 * Base for steps that show a marker object and advance once the player's tank comes within 4 units
 * of it. Subclasses either set movePoint in their constructor or pass it through the second
 * constructor.
 */
using UnityEngine;

public class BattleGuideMoveTo : BattleGuideStepBase
{
    protected GameObject movePoint;
    public BattleGuideMoveTo(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public BattleGuideMoveTo(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify, GameObject target)
        : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {
        movePoint = target;
    }
    public override void Start()
    {
        base.Start();
        // movePoint must already be set by the time Start runs.
        movePoint.SetActive(true);
    }

    public override void End()
    {
        base.End();
        movePoint.SetActive(false);
    }

    public override void Update()
    {
        float distance = Vector3.Distance(TankPlayer.instance.transform.position, movePoint.transform.position);
        // Distance is measured in 3D, so height differences count as well.
        if (distance < 4)
        {
            BattleGuide.RunNext();
        }
    }
}
