/// <summary>
/// What a shell hit when it hit no tank: the objectType of a BattleAttackRsp for scene hits. The
/// values are constants because they are used as case labels. (A tank target carries objectType
/// 100, see BattleGuide.MakeBulletAttackRsp.)
/// </summary>
public static class EnumObjType
{
    public const uint EOT_Field = 1;
    public const uint EOT_Stone = 2;
    public const uint EOT_Water = 3;
}
