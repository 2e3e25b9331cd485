/// <summary>
/// Region numbers of the tables' loaders (Unity's SystemLanguage numbers): English, whose tables
/// stand in the base folders of the loaders that compare with it.
/// </summary>
public static class SysLanguage
{
	public const int en_US = 10;
}
