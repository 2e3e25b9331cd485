using hamsterbyte.PoolMaster;
using UnityEngine;

/// <summary>
/// A shell of a shot the server has already settled (the "bulletOnline" pool,
/// Effect/new/MissileOnline): it flies to the given point at target only to be seen, reports
/// nothing, and goes back to its pool at the end of its flight.
/// </summary>
public class TankBulletOnline : TankBulletBase
{
    public TankBase target;

    // The shooter's own client reports the hit; the effects come with the server's answer.
    protected override void OnStrike(RaycastHit hit)
    {
    }

    protected override void Finish()
    {
        PoolMaster.Despawn(gameObject);
    }
}
