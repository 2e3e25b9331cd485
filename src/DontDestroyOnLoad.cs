/*
 * Keeps this object alive across scene loads once it starts.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
}
