/// <summary>
/// Values shared by the whole game that belong to no one screen.
/// </summary>
public static class Global
{
    /// <summary>
    /// The gate's function id for clan messages. Clan requests go to the same gate handler as
    /// every other lobby message, so it is the id the other clan screens pass (254).
    /// </summary>
    public const uint clanFuncID = 254u;
}
