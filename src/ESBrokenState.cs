/// <summary>
/// State of a tank module or crew member in the server's reports: 0 working (repaired), 1 damaged,
/// 2 destroyed, as UIBattle reads them. Constants because they are compared as case values.
/// </summary>
public static class ESBrokenState
{
    public const int ESBS_REPAIR = 0;
    public const int ESBS_BROKEN = 1;
    public const int ESBS_DEAD = 2;
}
