/// <summary>
/// Tournament battles: besides the two battle groups, players may belong to a tournament team
/// (BattleRoomPlayerInfo.team); team mates are coloured alike over their tanks. A player outside
/// any tournament team has BattleTeamColor_NONE.
/// </summary>
public static class BattleTournament
{
    public static class BattleTeamColor
    {
        public const byte BattleTeamColor_NONE = 0;
    }
}
