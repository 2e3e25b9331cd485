/// <summary>
/// The count of Unity's languages (SystemLanguage.Unknown is 42), a region number no player has:
/// the loaders that compare with it always read their region's localized folder.
/// </summary>
public static class LanguageType
{
	public const int eLanguageCount = 42;
}
