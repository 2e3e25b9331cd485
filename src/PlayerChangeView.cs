/*
 * Hosts the exchange window. The tags, selects and view lists are parallel by index: a tab click
 * hides the previous marker and page and shows the pair at the clicked tab's index. Static Show
 * reaches the window through the instance stored in Awake. Enabling the window turns on a blur on
 * the main camera, and disabling turns it off.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

//网络兑换界面
public class PlayerChangeView : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; Show dereferences it, so it needs a window that has
	/// awakened and not been destroyed.
	/// </summary>
	private static PlayerChangeView instance;
	public List<GameObject> tags=new List<GameObject>();
	public List<GameObject> selects=new List<GameObject>();
	public List<GameObject> view=new List<GameObject>();
	public int index;
	public GameObject currentSelect;
	public GameObject currentView;
	public PlayerChangeCoinView coinView;
	
	public GameObject close;
	
	/// <summary>
	/// index must be valid for tags, and selects and view need an entry at the same position.
	/// </summary>
	public static void Show(int index=0)
	{
		instance.OnClickView(instance.tags[index]);
	}
	
	void Awake()
	{
		instance=this;
		foreach (var go in tags)
		{
			UIEventListener.Get(go).onClick=OnClickView;
		}
		foreach (var go in view)
		{
			go.gameObject.SetActive(false);
		}
		foreach (var go in selects)
		{
			go.gameObject.SetActive(false);
		}
		UIEventListener.Get(close.gameObject).onClick=OnClose;
	}
	
	
	private void OnClose(GameObject go)
	{
		instance.gameObject.SetActive(false);
	}
	
	private void OnClickView(GameObject go)
	{
		index=tags.IndexOf(go);
		if(currentSelect)
			currentSelect.gameObject.SetActive(false);
		if(currentView)
			currentView.gameObject.SetActive(false);
		currentSelect=selects[index];
		currentView=view[index];
		selects[index].gameObject.SetActive(true);
		view[index].gameObject.SetActive(true);
	}

	void Start () 
	{
	}
	
	
	void OnEnable()
	{
		if(Camera.main)
		{
			// AddMissingComponent adds the blur if the camera lacks it, so enabling and disabling
			// always act on one component.
			NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled=true;
		}
	}
	
	void OnDisable()
	{
		if(Camera.main)
		{
			NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled=false;
		}
	}
	
	void Update () 
	{
		
	}
	
	void OnDestroy()
	{
		instance=null;
	}
}
