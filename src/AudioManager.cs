/*
 * Keeps one shared AudioManager, created when the class first loads and reached through Instance.
 * It finds the scene object named AudioManager on first use of musicObg and caches it.
 */
using UnityEngine;

public class AudioManager {

	private static AudioManager _instance = new AudioManager();

	private GameObject _musicObj;

	private GameObject musicObg {
		get {
			// Unity's null check is also true for a destroyed object, so the lookup runs again
			// until an object with that name exists.
			if( _musicObj == null ) {
				_musicObj = GameObject.Find( "AudioManager" );

			}

			return _musicObj;
		}
	}

	public static AudioManager Instance {
		get {
			return _instance;
		}
	}

	public void PlaySound(string eventName) {

		if(eventName == null)
        {

        }
	}

	/// <summary>
	/// Play sound at _gameObject
	/// </summary>
	/// <param name="eventName">Event name.</param>
	/// <param name="_gameObject">Game object.</param>
	public void PlaySound(string eventName, GameObject _gameObject) {

		//if no resource no play sound.
		if (eventName == null || _gameObject == null) {
			return;
		}

	}

	public void SetSoundVolume( float Volume ) {

	}

	public void SetMusicVolume( float Volume ) {

	}

	public void Sound_On() {

	}

	public void Sound_Off() {

	}

	public void Music_On() {

	}

	public void Music_Off() {

	}

}
