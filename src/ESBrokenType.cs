/// <summary>
/// Tank module ids of the battle server's module reports (Struct.TankModule.id). Constants because
/// they are case labels. UIBattle uses 1 for the gun, 2 for the turret, 4 for the track and 5 for
/// the engine; the others follow in the same order.
/// </summary>
public static class ESBrokenType
{
    public const byte ESBT_Gun = 1;
    public const byte ESBT_Rotator = 2;
    public const byte ESBT_AmmoBay = 3;
    public const byte ESBT_Track = 4;
    public const byte ESBT_Engine = 5;
    public const byte ESBT_Fueltank = 6;
    public const byte ESBT_PeriscopeCaliber = 7;
}
