/*
 * Step that brings up the battle UI with only the move joystick visible, highlights the joystick,
 * and advances once the player pushes it in any direction.
 */
using UnityEngine;

public class BattleGuide2_1 : BattleGuideStepBase
{
    public BattleGuide2_1(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify):
        base(ev, title, sub, idx, completePercent, completeNotify)
    {

    }

    public override void Start()
    {
        base.Start();
        UIBattle.instance.gameObject.SetActive(true);
        UIBattle.instance.go_move_joystick.transform.parent.gameObject.SetActive(true);
        UIBattle.instance.go_move_joystick.SetActive(true);
        UIBattle.instance.Go_BtnSnipe.gameObject.SetActive(false);
        UIBattle.instance.Btn_Fire.gameObject.SetActive(false);
        UIBattleGuide.instance.ShowHighLight(UIBattle.instance.go_move_joystick.transform, 350);
    }

    public override void End()
    {
        base.End();
    }

    public override void Update()
    {
        // The null check covers frames where no joystick instance exists; any non-zero stick axis
        // counts as a push.
        if (UIJoystick.instance != null && UIJoystick.instance.GetStickAxis() != Vector3.zero)
        {
            BattleGuide.RunNext();
        }
    }
}
