/*
 * Red-dot indicator for one RedPointModule. A placeholder (real false) replaces itself at Start
 * with a spawned UI/UIRedPoint object that has the same parent, position and scale and is marked
 * real. Only real instances register with RedPointManager; they show or hide by setting the widget
 * alpha and enable any TweenColor while shown.
 */
using UnityEngine;

public class UIRedPoint : MonoBehaviour {

	public bool real = false;
	public RedPointModule module;
	protected UIWidget ui;

	void OnEnable()
	{
		if (real) {
			// A module with no recorded state is treated as hidden.
			if (RedPointManager.redPointState.ContainsKey (module)) {
				Show (RedPointManager.redPointState [module]);		
			} else {
				Show (false);
			}
		}


	}

	// Use this for initialization
	void Start () 
	{
		if (!real) 
		{
			GameObject red = Common.GenerateResource("UI/UIRedPoint",ObjectState.State.Normal);
			red.transform.parent = transform.parent;
			red.transform.localPosition = transform.localPosition;
			red.transform.localScale = transform.localScale;
			UIRedPoint s = red.GetComponent<UIRedPoint> ();
			s.module = module;
			s.real = true;
			Destroy (gameObject);
			return;
		}

		RedPointManager.AddUI (this);
		ui = gameObject.GetComponent<UIWidget>();
		Show (RedPointManager.redPointState.ContainsKey (module) && RedPointManager.redPointState [module]);
	}

	void OnDestroy()
	{
	}

	public void Show(bool b)
	{
		TweenColor t = this.GetComponent<TweenColor> ();
		if (t != null) 
		{
			t.enabled = b;
		}

		if(b)
		{
			ui.alpha = 1;
		}
		else
		{
			ui.alpha = 0;
		}
	}
}
