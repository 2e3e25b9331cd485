using UnityEngine;

/// <summary>
/// The tank of another player, run on that player's client: it is placed by the positions the
/// battle server relays (TankNetPosSync), not by this client's physics.
/// </summary>
public class TankPlayerOnline : TankBase
{
    /// <summary>
    /// Another player's tank has no attribute entry (BattleRoomPlayerPro) in the battle info: it
    /// gets its gun but no shell stock of its own; its shots come as PlayerFireRsp.
    /// </summary>
    protected override void InitWeapon()
    {
        if (player.pro != null)
        {
            base.InitWeapon();
            return;
        }
        turret = new NormalTurret(this);
        AddWeapon(turret);
    }

    public override void Activate()
    {
        // The shadow of an AI tank (TankAIOnline.AddShadowPlayer) is activated while still disabled,
        // before its Start has found the model's parts.
        if (tankParts == null)
        {
            Start();
        }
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
