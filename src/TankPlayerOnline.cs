using UnityEngine;

/// <summary>
/// The tank of another player, run on that player's client: it is placed by the positions the
/// battle server relays (TankNetPosSync), not by this client's physics.
/// </summary>
public class TankPlayerOnline : TankBase
{
    public override void Activate()
    {
        base.Activate();
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.isKinematic = true;
        }
        if (posSync != null)
        {
            posSync.enabled = true;
        }
    }
}
