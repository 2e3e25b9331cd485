/*
 * Shows an animated talking-face widget through static calls on a single instance. Start registers
 * the instance, sets up the look sprite names and an AudioSource for the clip, and then hides
 * itself. Talk shows the widget, plays the clip and starts two looping coroutines: one cycles the
 * look sprite and one blinks the eye overlay. It returns the clip length. Hide deactivates the
 * widget and stops the coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDriver : MonoBehaviour
{
	public UISprite face;
	public UISprite look;
	public UISprite eyeCloseSprite;

	private List<string> lookSpriteNames = new List<string>();
	private int currentLookIdx = 0;
	private bool closeEye = false;
	
	public static UIDriver instance;
	
	public AudioClip audioClip;
	protected AudioSource audio;
	
	
	IEnumerator ShowLook()
	{
		while(true)
		{
			// The look sprite changes every 0.1 to 0.15 seconds, cycling through the names added
			// in Start and wrapping back to the first.
			yield return new WaitForSeconds(Random.Range(0.1f, 0.15f));
			Util.Log(lookSpriteNames[currentLookIdx]);
			look.spriteName = lookSpriteNames[currentLookIdx];
			currentLookIdx++;
			if(currentLookIdx == lookSpriteNames.Count)
			{
				currentLookIdx = 0;
			}
		}
	}
	
	IEnumerator EyeClose()
	{
		while(true)
		{
			// The first toggle after closeEye is false shows the closed-eye overlay. Closed phases
			// last 0.2 to 0.4 seconds and open phases 2 to 3 seconds.
			closeEye = !closeEye;
			eyeCloseSprite.gameObject.SetActive(closeEye);
			
			if(closeEye)
			{
				yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
			}
			else
			{
				yield return new WaitForSeconds(Random.Range(2f, 3f));
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		lookSpriteNames.Add("0001");
		lookSpriteNames.Add("0002");
		
		audio = this.gameObject.AddComponent<AudioSource>();
		audio.clip = audioClip;
		
		// Talk and Hide do nothing until this runs, and before that Talk returns 0.
		instance = this;
		Hide();
	}
	
	public static void Hide()
	{
		if(instance != null)
		{
			instance.gameObject.SetActive(false);
			// Both loops are endless, so they stop only here or when the object is deactivated.
			instance.StopAllCoroutines();
		}
	}
	
	public static float Talk()
	{
		if(instance != null)
		{
			instance.gameObject.SetActive(true);
			instance.audio.Play();
			instance.StartCoroutine("ShowLook");
			instance.StartCoroutine("EyeClose");
			// Callers can use the returned clip length to know how long the talk lasts.
			return instance.audioClip.length;
		}
		
		return 0.0f;
	}
}
