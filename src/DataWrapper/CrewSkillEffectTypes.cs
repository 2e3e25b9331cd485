/// <summary>
/// Skill ids the driving code passes to CrewSkillManager.ProcessSkill as bytes.
/// </summary>
public static class CrewSkillEffectTypes
{
	/// <summary>
	/// Acceleration and top speed; they grow by the skill's share while enough tanks are near
	/// (see SkillEffect).
	/// </summary>
	public const byte Accelerate = (byte)SkillEffect.EncourageTeammates;
}
