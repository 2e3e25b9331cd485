/*
 * Controls the own-side and enemy capture panels, and hides both on Awake. The uint overloads show
 * capture as a share of the battlefield's total score. The int overloads set the count and a
 * minutes:seconds time.
 */
using UnityEngine;

public class UIBattleGroupCaptureManager : MonoBehaviour {
	public UIBattleGroupCapture self;
	public UIBattleGroupCapture enemy;
	public static UIBattleGroupCaptureManager instance;
	uint _selfamount = 0;
	uint _enemyamount = 0;
	void Awake()
	{
		instance = this;
		OpenSelf(false);
		OpenEnemy(false);
	}

	void OnDestory()
	{
		instance = null;
	}

	public void OpenSelf(bool b)
	{
		self.gameObject.SetActive(b);
	}

	public void OpenEnemy(bool b)
	{
		enemy.gameObject.SetActive(b);
	}

	public void UpdateSelf( uint amount)
	{
		UpdateVal(self, amount);
	}

	public void UpdateEnemy(uint amount)
	{
		UpdateVal(enemy, amount);
	}

	/// <summary>
	/// Returns amount as a fraction of TotalScore, which is cast to int first; nothing here clamps
	/// a result above 1.
	/// </summary>
	public float GetPercent(uint amount)
	{
		int v = (int)LevelManagerBase.instance.battleFieldInfo.TotalScore;
		float per = (float)amount / (float)v;
		return per;
	}

	void UpdateVal(UIBattleGroupCapture capture, uint amount)
	{
		float p = GetPercent(amount);
		
		int a = (int)(p * 100);
		capture.progress.value = p;
		// The label shows the computed percent as an integer. For
		// example 250 of 1000 shows as "25".
		capture.percentLabel.text = a.ToString();
	}
	public void UpdateSelf(int count, int time)
	{
		self.count.text = count.ToString();
		// Splits the seconds into minutes and seconds, two digits each, so 125 shows as 02:05.
		self.timeLeft.text = string.Format("{0:D2}:{1:D2}", (time / 60), (time % 60));
	}
	public void UpdateEnemy(int count, int time)
	{
		enemy.count.text = count.ToString();
		enemy.timeLeft.text = string.Format("{0:D2}:{1:D2}", (time / 60), (time % 60));
	}
}
