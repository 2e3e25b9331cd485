/*
 * Shows a simpler loading bar: SetProgress writes the bar immediately, while Update eases an
 * internal value toward the pushed progress at half the delta time and fires the callback once
 * when that value reaches completeValue. StartLoading activates the object and replaces the
 * callback, and Awake registers the instance and clears the game center label.
 */
using UnityEngine;

public class UILoadingStupid : MonoBehaviour
{
	public delegate void LoadingProgress (float value);

    public static UILoadingStupid instacne;
	
	public bool m_flagIsLoading = false;
	private float m_progressCurValue = 0f;
	private float m_progressValue = 0f;
	private float m_completeValue;
	private LoadingProgress m_callBack;
	
    public UIProgressBar m_progressBar;
    public UILabel m_tip;
    public UILabel downloadHint;
    public UILabel lblGameCenter;

	public float m_strength = 1f;
    private float m_tankOffset;
	public Vector2 totalSize;

	public Vector2 center; 	
	public float value;

    public void Awake()
    {
        instacne = this;
        this.lblGameCenter.text = string.Empty;
    }
    /// <summary>
    /// Writes the bar directly, with no easing.
    /// </summary>
    public void SetProcessVar (float value)
	{
		this.value = value;
        m_progressBar.value = value;
    }
	
	public void StartLoading( float completeValue , LoadingProgress callBack)
	{
        gameObject.SetActive(true);
		m_flagIsLoading = true;
		m_progressCurValue = 0f;
		this.SetProgress (0f);
		m_completeValue = completeValue;
		m_callBack = callBack;
	}
	
	public void SetCallBack(LoadingProgress callBack)
	{
		// Replaces any earlier callback rather than adding to it.
		m_callBack = callBack;
	}
	
	public void SetProgress(float value)
	{
		m_progressValue = value;
        this.SetProcessVar(value);
	}

    public void SetTip(string tip)
	{
		m_tip.text = tip;
	}
	
	public bool IsLoading()
	{
		return m_flagIsLoading;
	}
	
	private void OnComplete()
	{
		if(m_callBack != null)
		{
			m_callBack(m_progressCurValue);
		}
	}
	
	void Update()
	{
		float deltaTime = Time.deltaTime;
		
		// Animates only while below the last pushed value.
		if(m_progressCurValue < m_progressValue)
		{
            m_progressCurValue = NGUIMath.SpringLerp(m_progressCurValue, m_progressValue, m_strength, deltaTime * 0.5f);
			
			// Snaps to completeValue once within 0.001, which lets the exact equality check below
			// succeed.
			if(m_completeValue - m_progressCurValue < 0.001f)
			{
				m_progressCurValue = m_completeValue;
			}
			// Keeps only the fractional part: 2.3 gives 0.3.
			this.value = m_progressCurValue - Mathf.FloorToInt (m_progressCurValue);
			
			// m_flagIsLoading is cleared after the callback runs, so completion fires only once
			// per StartLoading.
			if(m_flagIsLoading && m_progressCurValue == m_completeValue)
			{
				OnComplete();
				m_flagIsLoading = false;
			}
		}
	}

    private void OnDestroy()
    {
        instacne = null;
    }
}
