namespace Struct
{
    /// <summary>
    /// Reward types of mails and activities that are not a plain resource count: VIP time (its value
    /// is a duration) and a tank (its value is the tank id).
    /// </summary>
    public enum AwardType
    {
        VIP_TIME = 4,
        TANK = 100,
    }
}
