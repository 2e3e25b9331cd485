/*
 * Copies the UIPopupList's font size into the UILabel on the same object once, and copies the
 * list's current value into the label at start and after every selection change.
 */
using UnityEngine;

public class UIPopup : MonoBehaviour {
	
	void Start()
	{
		EventDelegate.Add(gameObject.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(OnSelect));
		gameObject.GetComponent<UILabel>().fontSize = gameObject.GetComponent<UIPopupList>().fontSize;
		gameObject.GetComponent<UILabel>().text = gameObject.GetComponent<UIPopupList>().value;
	}
	
	void OnSelect()
	{
		gameObject.GetComponent<UILabel>().text = gameObject.GetComponent<UIPopupList>().value;
	}
	
	void Update()
	{


	}
}
