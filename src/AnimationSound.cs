/*
 * Looks up the child named by soundName under the Anim_Sound child, returning early when no such
 * child exists.
 */
using UnityEngine;

public class AnimationSound : MonoBehaviour {
	
	public void Anim_Sound(string soundName){
		GameObject soundParent = transform.Find("Anim_Sound").gameObject;
		Transform soundTransform = soundParent.transform.Find(soundName);
		if (soundTransform == null)
		{
			return;
		}
		GameObject sound = soundTransform.gameObject;
	}
}
