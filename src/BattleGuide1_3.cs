/*
 * Step that asks the player to aim at a marked scene object and advances when a Guide_LockObject
 * event names that object. While the target is set, Update keeps an eye marker over it on screen.
 */
using UnityEngine;

public class BattleGuide1_3 : BattleGuideStepBase
{
    protected GameObject lookat;

    public BattleGuide1_3(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify) : 
        base(ev, title, sub, idx, completePercent, completeNotify)
    {
        // The target is activated when the step is built, not when it starts.
        lookat = BattleGuideScene.instance.GetObject("lookat1");
        lookat.SetActive(true);
    }

    /// <summary>
    /// Only events of endEvent's type reach here, because the base Reg registers just that type.
    /// The base handler is not called, so the step advances only when the event names this step's
    /// target. Clearing the target also hides the marker.
    /// </summary>
    protected override void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.Guide_LockObject:
                GameObject go = (GameObject)args[0];
                if (go == lookat)
                {
                    lookat = null;
                    BattleGuide.RunNext();
                }
                break;
        }
    }

    public override void End()
    {
        base.End();
        UIBattleGuide.instance.OnStep1_3_End();
    }

    public override void Start()
    {
        base.Start();
        UIBattleGuide.instance.BG.alpha = 0;
        BattleGuide.openInput = true;
        UIBattleGuide.instance.OnStep1_3();
    }

    public override void Update()
    {
        if (lookat == null)
        {
            UIBattleGuide.instance.eye.alpha = 0;
            return;
        }


        // A positive local z means the target is in front of the camera; when it is behind, the
        // marker is hidden instead of being placed at a projected position.
        if (Camera.main.transform.InverseTransformPoint(lookat.transform.position).z > 0)
        {
            UIBattleGuide.instance.eye.alpha = 1;
            UIBattleGuide.instance.eye.gameObject.transform.position = Common.TransformWorldToUIPos(lookat.transform.position, Vector3.zero);
        }
        else
        {
            UIBattleGuide.instance.eye.alpha = 0;
        }
    }
}
