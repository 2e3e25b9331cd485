namespace BattleTournament
{
    /// <summary>
    /// Tournament team values as a battle player's basic.team byte carries them; callers compare
    /// that byte with these constants directly.
    /// </summary>
    public static class BattleTeamColor
    {
        /// <summary>
        /// The player is on no tournament team.
        /// </summary>
        public const byte BattleTeamColor_NONE = 0;
    }
}
