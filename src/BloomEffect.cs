/*
 * Animates a BloomOptimized threshold from startValue to value over time seconds, then disables
 * both itself and the bloom.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(BloomOptimized))]
public class BloomEffect : MonoBehaviour {
	private BloomOptimized bloom;

	private float timeStart;
	
	public float time;

	public float value;
	
	public float startValue;

	void Awake() {
		bloom = gameObject.GetComponent<BloomOptimized>();
	}

	public void Set(float time, float value, float startValue) {
		this.timeStart = Time.time;
		this.time = time;
		this.value = value;
		this.startValue = startValue;
	}

	void Start() {
		
	}

	void OnEnable() {
		bloom.enabled = true;
		// Enabling restarts the ramp from now, replacing any start time recorded earlier by Set.
		timeStart = Time.time;
	}

	void Update() {
		if(Time.time > timeStart) {
			// Lerp clamps its fraction: going from 0 to 1 over 2 seconds, one second in gives 0.5.
			float f = Mathf.Lerp(startValue, value, (Time.time - timeStart) / time);
			bloom.threshold = f;
		}

		if(Time.time > timeStart + time) {
			this.enabled = false;
			bloom.enabled = false;
		}
	}
}
