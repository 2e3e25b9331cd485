/// <summary>
/// Vehicle class, the value of Table.Tank.Type and Table.PilotSkill.Type: light, medium and heavy
/// tanks. Crew skills are trained per class.
/// </summary>
public enum DriveType
{
	LD_T = 1,
	MD_T,
	HD_T
}
