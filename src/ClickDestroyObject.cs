/*
 * Lets a UI widget show or hide a target object on click or while held. Every instance joins a
 * shared static list, so any click hides the targets of all inactive-pattern instances before the
 * clicked one applies its own pattern. Start adds a BoxCollider sized to the widget if there is
 * none.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickDestroyObject : MonoBehaviour {
	public enum Pattern {
		active, 
		inactive,	
		holdactive,
	}
	public Pattern pattern;
	public GameObject target;
	public static List<ClickDestroyObject> clickDestroyObjects = new List<ClickDestroyObject>();

	void Awake() {
		clickDestroyObjects.Add(this);
	}

	void Start() {
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		BoxCollider renderer = gameObject.GetComponent<BoxCollider>();
		if(renderer == null) {
			renderer = gameObject.AddComponent<BoxCollider>();
			renderer.size = new Vector3(widget.width, widget.height, 1);	
		}
		else {
			renderer = gameObject.GetComponent<BoxCollider>();
		}

		switch(pattern) {
		case Pattern.active:
		case Pattern.inactive:
			UIEventListener.Get(gameObject).onClick = _click;
			break;

		case Pattern.holdactive:
			UIEventListener.Get(gameObject).onPress = _press;
			break;
		}

	}

	void _click(GameObject g) {
		Common.closeAllTips();
		foreach(ClickDestroyObject c in clickDestroyObjects) {
			// The null checks skip destroyed instances, which remain in the list.
			if(c != null && c.target != null) {
				if(c.pattern == Pattern.inactive) {
					c.target.SetActive(false);
				}
			}
		}
		if(pattern == Pattern.active)
			target.SetActive(true);
		else if(pattern == Pattern.inactive) {
			target.SetActive(false);
		}
	}


	/// <summary>
	/// holdactive shows the target while the press lasts and hides it on release.
	/// </summary>
	void _press(GameObject g, bool b) {
		target.SetActive(b);
	}
		
	void Update() {

	}

	
}
