/*
 * Holds a buff's id, its full duration and its current time, which starts equal to the duration.
 * The constructor calls the virtual CreateUI, and Destroy removes the ui object.
 */
using UnityEngine;

public class UIBufInfo
{	
	public int id;
	public float time;
	public float currentTime;
	public GameObject ui;
	//-----------------------------------------------------------
	public UIBufInfo(int id,float f)
	{
		this.id = id;
		this.time = f;
		this.currentTime = time;
		// This is a virtual call inside the constructor, so an override runs before the body of
		// any subclass constructor.
		CreateUI ();
	}
	//-----------------------------------------------------------
	protected virtual void CreateUI()
	{
	}
	//-----------------------------------------------------------
	public void Destroy()
	{
		GameObject.Destroy (ui);
	}
}
