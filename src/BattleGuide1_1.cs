/*
 * Tutorial step that waits until the player has clicked both the left and right buttons of the
 * first guide panel. Start points both buttons at one click handler. The handler records which
 * button was hit and advances the guide once both flags are set.
 */
using UnityEngine;

public class BattleGuide1_1 : BattleGuideStepBase
{
    bool leftPressed;
    bool rightPressed;
    protected GameObject leftBtn;
    protected GameObject rightBtn;


     public BattleGuide1_1(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

	}

    public override void Start()
    {
        base.Start();
        UIBattleGuide.instance.OnStep1_1();
        Transform tr = UIBattleGuide.instance.guide1_1.transform;
        leftBtn = tr.FindChild("left").gameObject;
        rightBtn = tr.FindChild("right").gameObject;

        UIEventListener.Get(leftBtn).onClick = OnClickBtn;
        UIEventListener.Get(rightBtn).onClick = OnClickBtn;
    }

    private void OnClickBtn(GameObject go)
    {
        if (go == leftBtn)
        {
            leftPressed = true;
        }

        if (go == rightBtn)
        {
            rightPressed = true;
        }

        // Clicks can come in either order, and repeated clicks on the same button add nothing;
        // advancing needs one click on each button.
        if (leftPressed && rightPressed)
        {
            BattleGuide.RunNext();
        }
    }

    public override void End()
    {
        base.End();
        UIBattleGuide.instance.OnStep1_1_End();
    }
}
