/*
 * Base for steps that advance on their own a fixed time after starting, two seconds by default.
 */
using UnityEngine;

public class BattleGuideDelayShow : BattleGuideStepBase
{
    protected float startTime;
    protected float delayTime = 2;

    public BattleGuideDelayShow(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) :
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void Start()
    {
        startTime = Time.time;
        base.Start();
    }

    public override void End()
    {
        base.End();
    }

    public override void Update()
    {
        if (Time.time - startTime > delayTime)
        {
            // Pushing startTime to float.MaxValue makes the difference negative, so RunNext is
            // called only once. For example, a step started at time 10 advances just after 12.
            startTime = float.MaxValue;
            BattleGuide.RunNext();
        }
    }
}
