namespace Message
{
    /// <summary>
    /// Ids that the game writes in front of a message it keeps on disk and compares on reading it
    /// back.
    /// </summary>
    public static class Type
    {
        /// <summary>
        /// Tags a saved BattleResultRsp: BattleResultModel writes WriteCompressed(6) before the
        /// message when it stores a report and LoadBattleResultData skips a file without this id.
        /// </summary>
        public const int ID_BATTLE_RESULT_RSP = 6;
    }
}
