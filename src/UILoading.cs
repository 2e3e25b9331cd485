/*
 * Shows a loading overlay whose bar eases toward the progress that callers report, and removes
 * itself once that progress reaches a target. The Instance getter builds the overlay from a
 * resource prefab on first use, places it under the UI root and disables the main camera.
 * StartLoading sets the target and the callback, and SetProgress pushes new values. Update springs
 * the displayed value toward the pushed one, and once it comes within 0.01 of the target it calls
 * the callback once and calls SetComplete. SetComplete destroys the overlay and turns the camera
 * back on, unless manual mode leaves that step to the caller.
 */
using UnityEngine;

public class UILoading : MonoBehaviour 
{
	public static UILoading instance;
    /// <summary>
    /// The last whole percent the bar passed while needLoading is set.
    /// </summary>
    private int          loadState = 0;
    private bool         needLoading=false;
	public delegate void LoadingProgress(float value);
		
    /// <summary>
    /// 进度条
    /// </summary>
	public UIProgressBar m_progressBar;

    /// <summary>
    /// 背景图
    /// </summary>
	public UITexture m_bg;

    /// <summary>
    /// tips
    /// </summary>
	public UILabel m_tip;
    
    /// <summary>
    /// lodingTips
    /// </summary>
    public UILabel m_LoadingTips;

    public bool m_flagIsLoading = false;

    /// <summary>
    /// 当前进度条的值
    /// </summary>
    private float m_progressCurValue = 0f;
    
    /// <summary>
    /// 需要显示的进度条的值
    /// </summary>
    private float m_progressValue = 0f;
	
    /// <summary>
    /// 进度条一般是0-1 之间的数   在进度条完成之后 显示加载完成  这里表示需要完成时的进度条的值
    /// </summary>
	private float m_completeValue;

	private LoadingProgress m_callBack;
    public float m_strength = 1f;
    /// <summary>
    /// Static, and set to true on completion; nothing here sets it back to false.
    /// </summary>
    public static bool CompleteLoading;

    /// <summary>
    /// Percent mark that moves forward only in steps of at least 19 points of loadState.
    /// </summary>
    protected int sendLoaded;

	void Awake()
	{
		instance = this;
	}

	#region 单例
	
	static UILoading()
    {
            	
    }
	
	/// <summary>
	/// Creates the overlay on first access; the returned value is whatever the created object's
	/// Awake assigned to instance.
	/// </summary>
	public static UILoading Instance
    {
        get
        {
            if (instance == null)
            {
                CreateInstance();
            }
            return instance;
        }
    }
	
	void OnDisable()
    {
        
    }
	
	protected static void CreateInstance()
    {
        GameObject sceneObj =Common.GenerateResource("UI/Loading/UILoading",ObjectState.State.DontDestroyOnload);
		
	if(SystemLoader.uiRoot != null)
	{
		Common.AddToParent(sceneObj.transform,SystemLoader.uiRoot.transform);
	}		
	else
	{
		Common.AddToUI(sceneObj);
	}

    sceneObj.gameObject.AddComponent<PreLoaded>();
		
		// The main camera stays off while the overlay is up; SetComplete and OnDestroy turn it
		// back on.
		Camera cam = Camera.main;
		if(cam != null)
			cam.enabled = false;
    }
	
	#endregion

    protected bool manualCompeletd = false;
	
	/// <summary>
	/// Resets the bar and replaces any previous callback. completeValue is the divisor for the bar
	/// ratio, so with a value of 1, SetProgress(0.5) eases the bar toward half full.
	/// </summary>
	public void StartLoading(float completeValue , LoadingProgress callBack , bool manual = false)
	{
		UIBlurHide.UnHide();
		manualCompeletd = manual;
		m_flagIsLoading = true;
		m_progressCurValue = 0f;
		m_progressBar.value = 0f;
        SetProgress(0f);
		m_completeValue = completeValue;
		m_callBack = callBack;
	}
	
	/// <summary>
	/// Adds to the delegate chain, unlike StartLoading, which replaces it.
	/// </summary>
	public void SetCallBack(LoadingProgress callBack)
	{
		m_callBack += callBack;
	}
	
	public void SetProgress(float value)
	{
		m_progressValue = value;
	}

    public void SetBG(string textureName)
    {
        Texture2D bg = ResManager.Load(textureName,this,ObjectState.State.Normal) as Texture2D;
        if(bg != null)
        {
            m_bg.mainTexture = bg;
            // Fixes the background at 1920×1080 whatever the texture's own size.
            m_bg.SetDimensions(1920, 1080);
        }
    }

	/// <summary>
	/// 设置tips 
	/// </summary>
	/// <param name="tip">tips 对应的文字内容 或者 文字对应的表格</param>
	/// <param name="isLoadingTips">是否为加载时所显示的tips</param>
    public void SetTip(string tip, bool isLoadingTips)
    {
        //Tips--------------
        m_LoadingTips.gameObject.SetActive(false);
        // Both labels are hidden first, so only the requested kind of tip is ever visible.
        m_tip.gameObject.SetActive(false);


        if (isLoadingTips)
        {
            //立马显示的tips  tips
            m_LoadingTips.gameObject.SetActive(true);
            m_LoadingTips.text = tip;
        }
        else
        {
            m_tip.gameObject.SetActive(true);
            m_tip.text = tip;
        }
    }

    public bool IsLoading()
    {
        return m_flagIsLoading;
    }
	
	void Update()
	{
		float deltaTime = Time.deltaTime;
		
		// Animates only while below the target; if the pushed progress never gets within 0.01 of
		// completeValue, this branch never completes.
		if(m_progressCurValue < m_completeValue)
		{
            //越来越接近目标值， 目的是加载绘制
            m_progressCurValue = NGUIMath.SpringLerp(m_progressCurValue, m_progressValue ,m_strength, deltaTime);
			m_progressBar.value = m_progressCurValue / m_completeValue;

            if (needLoading)
            {
                // Records the new percent each time the bar passes the stored one by more than a
                // point.
                if (m_progressBar.value * 100 > loadState + 1)
                {
                    loadState = (int)(m_progressBar.value * 100);
                    if (loadState >= sendLoaded + 19)
                    {
                        sendLoaded = loadState;
                    }
                }
            }

			// Snaps to the target once within 0.01, because the spring only approaches it and
			// never reaches it exactly.
			if(Mathf.Abs(m_progressCurValue - m_completeValue )<0.01f)
			{
				m_progressCurValue = m_completeValue;

                //等到进度条加载完成，除非设置只手动加载完成， 
                //否则进度条自动会跳转下一个场景   内部的加载函数应该不会处理场景切换的问题   只会在进度条做好之后在这里设置跳转场景
				if(!manualCompeletd)
				{
		          	// The callback is cleared after it is invoked, so it runs once.
		          	if(m_callBack != null)
					{
						m_callBack(m_progressCurValue);
                        m_callBack = null ;
					}
                    if(instance)
                        SetComplete();
                    m_flagIsLoading = false;
				}
			}
		}
        else
        {
            // Covers a target that is already reached when Update first runs, such as a
            // completeValue of 0, and closes the overlay at once unless in manual mode.
            if(!manualCompeletd)
                SetComplete();
        }
	}

    /// <summary>
    /// Public so callers in manual mode can close the overlay; Destroy takes effect at the end of
    /// the frame.
    /// </summary>
    public void SetComplete()
	{
        CompleteLoading = true;
        manualCompeletd = false;
        GameObject.Destroy(gameObject);
        Camera cam = Camera.main;
        if (cam != null)
            cam.enabled = true;
	}
	
	/// <summary>
	/// Releases the resources loaded for this user and clears the singleton, so the next Instance
	/// access builds a new overlay.
	/// </summary>
	void OnDestroy()
	{
        ResManager.RemoveUser(this);
        instance = null;
        Camera cam = Camera.main;
        if (cam != null)
            cam.enabled = true;
	}
}
