/// <summary>
/// The result of a shell hitting a tank (the shootType of a battle hit). Constants because they are
/// case labels. Numbers as the code reads them: UITank.ShowHitType shows 0 and 2 as a penetration,
/// 1 as a ricochet, 3 as armour that held and 4 as a hit; LevelManagerBase raises PlayerRicochet
/// for 1 and PlayerNoPenetration for 3.
/// </summary>
public static class EnumShootType
{
    public const uint EST_Pierced = 0;
    public const uint EST_Ricochet = 1;
    public const uint EST_CritPierced = 2;
    public const uint EST_NoPierced = 3;
    public const uint EST_Module = 4;
    public const uint EST_Critical = 5;
}
