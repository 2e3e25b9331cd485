/// <summary>
/// Crew member ids of the battle server's crew reports (Struct.TankPilot.id, counted from 1 as
/// UIBattle.SetPilotState reads them). Constants because they are case labels.
/// </summary>
public static class EPSubSystemType
{
    public const byte EST_Commander = 1;
    public const byte EST_Driver = 2;
    public const byte EST_Gunner = 3;
    public const byte EST_Loader = 4;
}
