/*
 * Step that shows the second guide panel and advances as soon as the player touches the screen or
 * holds the left mouse button, but only after the finger hint tween has stopped.
 */
using UnityEngine;

public class BattleGuide1_2 : BattleGuideStepBase
{
    public BattleGuide1_2(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void End()
    {
        base.End();
        UIBattleGuide.instance.OnStep1_2_End();
    }

    public override void Start()
    {
        base.Start();
        UIBattleGuide.instance.OnStep1_2();
    }

    public override void Update()
    {
        // While the hint tween is still enabled, all input is ignored.
        if (!UIBattleGuide.instance.fingerTween.enabled)
        {
            if (UICamera.currentTouch != null || UnityEngine.Input.GetMouseButton(0))
            {
                BattleGuide.RunNext();
            }
        }
    }
}
