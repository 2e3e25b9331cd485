/// <summary>
/// Enumerations for AI attack kinds and movement modes, plus a four-step action lifecycle
/// interface.
/// </summary>
public enum AIAttackE
{
	AI_ATT_NOR = 0,
	AI_ATT_SKI = 1,
	AI_MONSTER_NOR = 2,
	AI_MONSTER_SKI = 3,
}

public enum AIMoveE
{
	AI_MOVE = 0,
	AI_STOP = 1,
	AI_TRACK = 2,
	AI_WALK_BACKOF_OBSTACLE = 3,
}

public interface AIAction
{
	void PreAction ();
	
	void Do ();
	
	void PostAction ();
	
	void Update ();
}
