/*
 * Forwards an animation event's sound name to AudioManager, playing on this GameObject.
 */
using UnityEngine;

public class AnimSound : MonoBehaviour {
	void Start () {
	
	}
	public void Anim_Sound(string soundName){
		AudioManager.Instance.PlaySound(soundName, gameObject);
	}
}
