/// <summary>
/// One player's row of the level's score list (LevelManagerBase.scores). Nothing in the client
/// fills or reads the list yet; the row carries no fields of its own.
/// </summary>
public class PVPScoreInfoExtra
{
}
