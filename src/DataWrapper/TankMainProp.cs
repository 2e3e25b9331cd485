/// <summary>
/// The five main properties a tank's crew proficiency changes, in the order the crew screen lists
/// them.
/// </summary>
public enum TankMainProp
{
    RotateSpeed,
    ShootSpeed,
    AimTime,
    Accuracy,
    View,
}
