/// <summary>
/// MAX is one past the last region number (Unity's SystemLanguage numbers end before Unknown, 42),
/// so no player's region equals it.
/// </summary>
public enum ERegionType
{
	MAX = 42,
}
