using System;
using System.Collections.Generic;
using Struct;

/// <summary>
/// Client-side state of one crew skill: the training experience the server reports in
/// PilotSkillInfo, and the level, progress and next level derived from it with the per-level
/// costs of CrewSkillManager.skillLevelExp (entry i is what level i+1 costs). A skill the server
/// has not reported (info null) has no experience.
/// </summary>
public class CrewSkill
{
	/// <summary>
	/// Table.PilotSkill has seven effect values, one per level.
	/// </summary>
	private const int MAX_LEVEL = 7;
	private PilotSkillInfo info;
	public CrewSkill(PilotSkillInfo info)
	{
		this.SetData(info);
	}
	public void SetData(PilotSkillInfo info)
	{
		this.info = info;
	}
	/// <summary>
	/// The highest level: one per effect value, as far as the level costs go.
	/// </summary>
	private int topLV
	{
		get
		{
			return Math.Min(MAX_LEVEL, CrewSkillManager.skillLevelExp.Count);
		}
	}
	/// <summary>
	/// Levels whose total cost the training experience covers; e.g. with costs 100, 200, 400 an
	/// experience of 350 is level 2.
	/// </summary>
	public int lv
	{
		get
		{
			int exp = this.GetCurrentExp();
			int result = 0;
			while (result < this.topLV && exp >= this.GetLVExp(result + 1))
			{
				result++;
			}
			return result;
		}
	}
	/// <summary>
	/// A skill counts as learned once it has reached level 1.
	/// </summary>
	public bool learned
	{
		get
		{
			return this.lv > 0;
		}
	}
	/// <summary>
	/// The level being trained towards (lv + 1), or -1 at the top level.
	/// </summary>
	public int trainingLV
	{
		get
		{
			if (this.TopLevel())
			{
				return -1;
			}
			return this.lv + 1;
		}
	}
	/// <summary>
	/// The training experience as a share of what the level in training needs in total (of the
	/// top level once that is reached), 0..1.
	/// </summary>
	public float learnPercent
	{
		get
		{
			int need = this.GetLVExp();
			if (need <= 0)
			{
				return this.learned ? 1f : 0f;
			}
			float result = (float)this.GetCurrentExp() / (float)need;
			return (result > 1f) ? 1f : result;
		}
	}
	public bool TopLevel()
	{
		return this.lv >= this.topLV;
	}
	/// <summary>
	/// The total training experience that level lv needs: the costs of levels 1..lv together.
	/// </summary>
	public int GetLVExp(int lv)
	{
		List<int> costs = CrewSkillManager.skillLevelExp;
		int result = 0;
		for (int i = 0; i < lv && i < costs.Count; i++)
		{
			result += costs[i];
		}
		return result;
	}
	/// <summary>
	/// The total the level in training needs (the top level's once it is reached).
	/// </summary>
	public int GetLVExp()
	{
		int target = this.trainingLV;
		if (target == -1)
		{
			target = this.lv;
		}
		return this.GetLVExp(target);
	}
	/// <summary>
	/// The training experience so far, on the same scale as GetLVExp.
	/// </summary>
	public int GetCurrentExp()
	{
		return (this.info == null) ? 0 : this.info.exp;
	}
}
