using UnityEngine;

/// <summary>
/// Hides the loading screen after a delay and then runs the finish callback.
/// </summary>
public class ClearObject : MonoBehaviour {
	
	public float time = 5;

	public VoidFunc finishCallBack;
	
	void Start() {
		// Invoke finds the method by name, so renaming endHandler breaks this.
		Invoke("endHandler", time);
	}
	
	void Update() {
		
	}
	
	void Awake() {
	}
	
	void endHandler() {
		Common.HideLoading();
		if(finishCallBack != null) {
			finishCallBack();
			// Cleared after the call, so the callback runs at most once.
			finishCallBack = null;
		}
	}
}
