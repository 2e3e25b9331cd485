/*
 * Move-to step whose marker is placed 20 units from the player along a world axis chosen by dir,
 * then dropped to the terrain. The aiming field of view is widened by 1.6 while the step runs.
 */
using UnityEngine;

public class BattleGuide_MoveToPos : BattleGuideMoveTo
{
    PlayerDir dir;
    public BattleGuide_MoveToPos(GameEventType ev, string title, string sub, int idx, float completePercent, bool completeNotify, GameObject go, PlayerDir dir)
        :
        base(ev, title, sub, idx, completePercent, completeNotify, go)
    {
        this.dir = dir;
    }

    public override void Start()
    {
        Vector3 pos = TankPlayer.instance.transform.position;
        switch (dir)
        {
            case PlayerDir.backward:
                // Offsets use world axes, not the tank's facing; a player at (5,0,5) with dir left
                // gets a marker at (-15, terrain height + 0.02, 5).
                pos += Vector3.forward * -20;
                break;
            case PlayerDir.forward:
                pos += Vector3.forward * 20;
                break;
            case PlayerDir.left:
                pos += Vector3.right * -20;
                break;
            case PlayerDir.right:
                pos += Vector3.right * 20;
                break;
        }
        // The marker is lifted 0.02 above the terrain, and its position is set before base.Start
        // activates it.
        pos.y = Common.GetTerrainHeight(pos) + 0.02f;
        movePoint.transform.position = pos;
        base.Start();
        // End divides by the same factor, which restores the field of view as long as each Start
        // is paired with one End.
        UIAiming.Instance().defaultFov = UIAiming.Instance().defaultFov * 1.6f;
    }

    public override void End()
    {
        base.End();
        UIAiming.Instance().defaultFov = UIAiming.Instance().defaultFov / 1.6f;
    }
}
