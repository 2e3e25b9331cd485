/*
 * Scales the attached BoxCollider's size uniformly by the given ratio, if one exists.
 */
using UnityEngine;

public class TuneColliderSize : MonoBehaviour {

	public void Resize(float ratio)
    {
        var box = GetComponent<BoxCollider>();
        if(box != null)
        {
            box.size = box.size * ratio;
        }
	}
}
