/*
 * Drives the guide's on-screen widgets: the welcome panel, the step titles, the progress bars, the
 * highlights and the finger animation. The welcome button makes the first BattleGuide.RunNext
 * call, and BattleGuide calls SetTitle through the static instance when a step finishes. Leaving
 * through either the end or the quit button logs the outcome, marks the guide finished and exits
 * the level.
 */
using UnityEngine;
using System.Collections;

public class UIBattleGuide : MonoBehaviour
{
	public GameObject quiteGuide;
	
	public UISprite BG;
	public UISprite	center;
	public GameObject welcome;
	public GameObject welcomeBtn;
	public UIGrid stepGrid;
	public GameObject guideSteps;
	public GameObject guide1_1;
	public GameObject guide1_2;
	public UILabel stepTitle_last;
	public UILabel stepSubtitle_last;
	public UILabel stepTitle_new;
	public UILabel stepSubtitle_new;
	
	public TweenPosition fingerTween;
	public UISprite fingerArrow;
	
	protected  TweenPosition stepTitle_new_TweenPos;
	protected  TweenAlpha stepTitle_new_TweenAlpha;
	protected  TweenPosition stepTitle_last_TweenPos;
	protected  TweenAlpha stepTitle_last_TweenAlpha;
	
	public UISprite eye;
	public UISprite hightLight;
	public UISprite hightLight_square;
	
	public GameObject endPanel;
	public GameObject endBtn;
	
	/// <summary>
	/// Shared click handler: endBtn logs a completion event and any other sender, the quit button,
	/// logs a cancel event. Both paths clear the first-guide flag, record the guide as complete and
	/// exit the level.
	/// </summary>
	private void EndGuide(GameObject go)
	{
		if(go == endBtn)
		{
			SDKManager.LogEvent(UmengEvent.battleGuide_Complete.ToString());
		}else{
			SDKManager.LogEvent(UmengEvent.battleGuide_Cancel.ToString());
		}
		SysEnv.firstBattleGuide = false;
		UIGuideManager.SetGuideComplete(UIGuideManager.Type.sequence,1);
		LevelManagerBase.OnExitLevel(false);
		
	}
	
	public UIWidget controlSelection;
	
	public static UIBattleGuide instance;
	
	void Awake()
	{
		// Tweens are cached and disabled so the title labels stay still until SetTitle replays
		// them; the new-title label, the highlights, the end panel and the control selection start
		// hidden.
		instance = this;
		UIEventListener.Get(endBtn).onClick = EndGuide;
		UIEventListener.Get(quiteGuide).onClick = EndGuide;
		stepTitle_new_TweenPos = stepTitle_new.gameObject.GetComponent<TweenPosition>();
		stepTitle_new_TweenAlpha = stepTitle_new.gameObject.GetComponent<TweenAlpha>();
		stepTitle_new_TweenPos.enabled = false;
		stepTitle_new_TweenAlpha.enabled = false;
		
		
		stepTitle_last_TweenPos = stepTitle_last.gameObject.GetComponent<TweenPosition>();
		stepTitle_last_TweenAlpha = stepTitle_last.gameObject.GetComponent<TweenAlpha>();
		stepTitle_last_TweenPos.enabled = false;
		stepTitle_last_TweenAlpha.enabled = false;
		
		stepTitle_new.gameObject.SetActive(false);
		
		hightLight.gameObject.SetActive(false);
		hightLight_square.gameObject.SetActive(false);
		endPanel.gameObject.SetActive(false);
		
		controlSelection.gameObject.SetActive(false);
	}
	
	public void ShowHighLight(Transform t, int size, bool squre = false)
	{
		StartCoroutine(_ShowHighLight(t, size, squre));
	}
	
	private IEnumerator _ShowHighLight(Transform t, int size, bool squre)
	{
		// Waits one frame, then reads t.position and sizes the chosen sprite to a square of the
		// given size.
		yield return null;
		UISprite go = hightLight;
		if(squre)
			go = hightLight_square;
		go.gameObject.SetActive(true);
		go.gameObject.transform.position = t.position;
		go.SetDimensions(size, size);
	}
	
	public void HideHighLight(bool squre =false)
	{
		UISprite go = hightLight;
		if(squre)
			go = hightLight_square;
		go.gameObject.SetActive(false);
	}
	
	protected string title =string.Empty;
	protected string subTitle = string.Empty;
	public void SetTitle(string str1 ,string str2)
	{
		// The first title, or any call while the stored title is empty, is written straight into
		// the last labels without animation. Later calls put the new text in the new labels, move
		// the previous title into the last labels and restart all four tweens from the beginning.
		// A title equal to the localized string RunNextStep uses is shown green.
		if(title == string.Empty)
		{
			stepTitle_last.text = str1;
			if(str1 == Common.Localized("完成"))
			{ 
				stepTitle_last.color = Color.green;
			}else{
				
				stepTitle_last.color = Color.white;
			}
			
			stepSubtitle_last.text = str2;
		}else{
			
			stepTitle_new.gameObject.SetActive(true);
			stepTitle_new.text = str1;
			if(str1 == Common.Localized("完成"))
			{ 
				stepTitle_new.color = Color.green;
			}else{
				
				stepTitle_new.color = Color.white;
			}
			stepSubtitle_new.text = str2;
			
			stepTitle_new_TweenPos.enabled =true;
			stepTitle_new_TweenPos.ResetToBeginning();
			stepTitle_new_TweenPos.PlayForward();
			stepTitle_new_TweenAlpha.enabled = true;
			stepTitle_new_TweenAlpha.ResetToBeginning();
			stepTitle_new_TweenAlpha.PlayForward();
			
			
			stepTitle_last.text = title;
			stepSubtitle_last.text = subTitle;
			stepTitle_last_TweenPos.enabled =true;
			stepTitle_last_TweenPos.ResetToBeginning();
			stepTitle_last_TweenPos.PlayForward();
			stepTitle_last_TweenAlpha.enabled = true;
			stepTitle_last_TweenAlpha.ResetToBeginning();
			stepTitle_last_TweenAlpha.PlayForward();
			
			
			
		}
		title = str1;
		subTitle = str2;
		
		
	}
	
	void Start () {
		eye.alpha = 0;
		// The welcome button makes the first RunNext call, which starts step 0 without delay.
		UIEventListener.Get(welcomeBtn).onClick = delegate (GameObject go)
		{
			Destroy(welcome);
			guideSteps.SetActive(true);
			BattleGuide.RunNext();
			
		};
		
	}
	
	public void OnStep1_1()
	{
		guide1_1.SetActive(true);
	}
	public void OnStep1_1_End()
	{
		Destroy(guide1_1.gameObject);
	}
	public void OnStep1_2()
	{
		guide1_2.SetActive(true);
		StartCoroutine(MoveFingerArrow());
	}
	public void OnStep1_2_End()
	{
		// Stops MoveFingerArrow, and also any highlight coroutine still waiting on this component.
		StopAllCoroutines();
		Destroy(guide1_2.gameObject);
	}
	
	public void OnSelectControlMode()
	{
		controlSelection.gameObject.SetActive(true);
		// Child 0 turns standardMove on and child 1 turns it off; both hide the panel and advance
		// the guide. Assigning onClick replaces any earlier handler, so repeated calls do not
		// stack.
		UIEventListener.Get(controlSelection.transform.GetChild(0).gameObject).onClick = delegate(GameObject go)
		{
			controlSelection.gameObject.SetActive(false);
			BattleSettings.UpdateValue(BattleSettings.type.standardMove,true,true);
			BattleGuide.RunNext();
		};
		
		UIEventListener.Get(controlSelection.transform.GetChild(1).gameObject).onClick = delegate(GameObject go)
		{
			controlSelection.gameObject.SetActive(false);
			BattleSettings.UpdateValue(BattleSettings.type.standardMove,false,true);
			BattleGuide.RunNext();
		};
		
	}
	
	public void OnStep1_3()
	{
	}
	public void OnStep1_3_End()
	{
		eye.alpha = 0;
	}
	
	/// <summary>
	/// Each frame, widens the arrow by 1.05 times the finger's horizontal movement since the last
	/// frame, e.g. a 20-unit move adds 21, truncated to int. When the finger tween is disabled the
	/// loop ends and 10 more is added.
	/// </summary>
	private IEnumerator MoveFingerArrow()
	{
		
		Vector3 pos = fingerTween.transform.localPosition;
		float orgX = pos.x;
		Vector3 v = Vector3.zero;
		while(true)
		{
			if(!fingerTween.enabled) break;
			Vector3 curPos = fingerTween.transform.localPosition;
			float delta =  curPos.x - orgX;
			orgX = fingerTween.transform.localPosition.x;
			v = fingerArrow.localSize;
			v.x = v.x + Mathf.Abs(delta*1.05f);
			fingerArrow.SetDimensions((int)v.x,(int)v.y);
			yield return null;
		}
		v = fingerArrow.localSize;
		v.x = v.x +10;
		fingerArrow.SetDimensions((int)v.x,(int)v.y);
	}
	
	public void SetProgress(int idx, float percent)
	{
		// idx picks the stepGrid child and percent becomes its fill amount; the child must exist.
		UISprite sprite = stepGrid.transform.GetChild(idx).gameObject.GetComponent<UISprite>();
		sprite.fillAmount = percent;
	}
	
	public void ShowJoystickMove()
	{
		ShowHighLight(UIBattle.instance.go_move_joystick.transform,350,false);
	}
	
	public void ShowJoystickFire()
	{
		ShowHighLight(UIBattle.instance.go_fire_joystick.transform,200,false);
	}
	
	public void ShowSniper()
	{
		ShowHighLight(UIBattle.instance.Go_BtnSnipe.transform,200,false);
	}
	
}
