/// <summary>
/// Crew skills named by crew member and skill id, passed to CrewSkillManager.ProcessSkill as a
/// byte.
/// </summary>
public enum CrewSkillType
{
	/// <summary>
	/// The gunner's skill 7: turret traverse grows by the skill's share while a tank is near
	/// (SkillEffect.SameZone).
	/// </summary>
	GUNNER_7 = 7
}
