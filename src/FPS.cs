/*
 * Shows frames per second on a UILabel, counting frames in half-second real-time periods. When
 * automatic performance is enabled, it averages those readings over ten seconds once per run. If
 * the average is under 32, it switches to the low performance setting and turns the automatic
 * option off.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class FPS : MonoBehaviour
{
	private const float fpsMeasurePeriod = 0.5f;
	private const string display = "FPS {0}";
	private int m_FpsAccumulator = 0;
	private float m_FpsNextPeriod = 0;
	private int m_CurrentFps;
	private UILabel m_Text;
	
	public static int avgFPS = 0;
	public static bool simulated = false;
	private int simCount;
	private float simStart;
	private int totalFPS;
	
	void Start()
	{
		m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
		m_Text = GetComponent<UILabel> ();
		if (!simulated) {
			simCount = 0;
			simStart = Time.time;
			totalFPS = 0;
		}
	}
	
	void Update()
	{
		m_FpsAccumulator++;
		if (Time.realtimeSinceStartup > m_FpsNextPeriod)
		{
			// 27 frames in a 0.5 second period reads as 54.
			m_CurrentFps = (int) (m_FpsAccumulator / fpsMeasurePeriod);
			m_FpsAccumulator = 0;
			m_FpsNextPeriod += fpsMeasurePeriod;
			m_Text.text = string.Format(display, m_CurrentFps);
		}
		
		if (!simulated && BattleSettings.GetBool(BattleSettings.type.autoPerformance)) {
			// Sampled every frame, so readings taken before the first period ends add 0 to the
			// total.
			totalFPS += m_CurrentFps;
			simCount ++;
			if (Time.time - simStart > 10) {
				simulated = true;
				avgFPS = Mathf.FloorToInt((float)totalFPS / (float)simCount);
				if (avgFPS < 32) {
					Singleton<GameSetting>.Instance.datas.performance = GameSetting.SettingData.Performance.Low;
					LevelQuality.OnPerformanceChange();
					BattleSettings.UpdateValue(BattleSettings.type.autoPerformance, false, true);
				}
			}
		}
	}
}
