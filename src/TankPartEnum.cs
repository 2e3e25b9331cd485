/// <summary>
/// The kind of a tank part (IPart.GetPartType); a tank finds its child parts by it.
/// </summary>
public enum TankPartEnum
{
    gun,
    turret,
    motor,
    radio,
    track
}
