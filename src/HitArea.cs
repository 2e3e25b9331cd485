/// <summary>
/// Where a shell struck a part, seen from the part: front, side or back. TankNormalAttack.GetHitArea
/// adds 3 for the hull and 6 for the track, so these three are the base values 0 to 2.
/// </summary>
public enum HitArea
{
    TOP_FRONT = 0,
    TOP_FACE = 1,
    TOP_BACK = 2
}
