/// <summary>
/// The crew skills that change a battle value in CrewSkillManager.ProcessSkill. A value is the
/// skill's PilotSkill id, which is also the key of the skill's strength in the battle player's
/// pilot skill list (BattlePlayer.GetSkillEffect). The callers fix the ids they pass:
/// TankFireControl 1 (the aim ratio: hasty shooting), TurrentAccuracy 3 (spread after firing),
/// 8 (spread from speed), 9 (spread 2 and 5) and 11 (spread from turning), TankPart_Turret
/// CrewSkillType.GUNNER_7 (turret traverse) and TankPart_Motor CrewSkillEffectTypes.Accelerate
/// (acceleration and top speed). Each is given the effect whose ProcessSkill rule fits its value:
/// the spreads shrink, the speeds grow.
/// </summary>
public enum SkillEffect
{
	PrepareShooting = 1,
	EncourageTeammates = 2,
	TarAeration = 3,
	Camouflage = 5,
	SameZone = 7,
	AllInThrottle = 8,
	Stable = 9,
	DragOnGround = 11
}
