/// <summary>
/// The facts of one hit handed to TankNormalAttack.CaculateDamage. Damage is computed by the battle
/// server, so the client passes it along without reading anything from it.
/// </summary>
public class TankHitInfo
{
}
