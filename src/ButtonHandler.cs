/*
 * Locks a button for a set duration after a press. Begin disables its collider and schedules a
 * timer action that re-enables the collider after dura seconds and calls done. Until then, Update
 * reports the remaining time to process each frame. Add attaches or reuses the component and
 * replaces its callbacks and duration.
 */
using UnityEngine;
using DortaLix;

public class ButtonHandler : MonoBehaviour {
	public delegate void ProcessCallback(float remainTime);
	
	public delegate void DoneCallback();

	public float dura;
	
	public ProcessCallback process;
	
	public DoneCallback done;

	protected float esp = 0f;

	public void Begin() {
		Util.Log("Begin");
		esp = 0;
		Do();
		GetComponent<Collider>().enabled = false;
	}

	void OnDestroy() {
		StopAllCoroutines();
	}
	
	void Do() {
		Action act = new ActionSequence(new Action[]{
			new ActionDelay(dura, () => {
				Util.Log("Done");
				try { 
					GetComponent<Collider>().enabled = true;
				}
				catch(System.Exception e) { 
					Util.Log("Done----" + e.Message);
				}
				if(done != null) done();
			})
		});
		Singleton<Timer>.Instance.Run(act);
	}

	void Update() {
		if(process == null || esp >= dura || GetComponent<Collider>().enabled) return;
		esp += Time.deltaTime;
		// With dura 0.3, this reports 0.2 at 0.1 seconds after Begin; the max keeps it from going
		// negative.
		process(Mathf.Max(0f, dura - esp));
	}

	

	public static void Add(GameObject btn, float dura = 0.3f, DoneCallback f1 = null, ProcessCallback f2 = null) {
		ButtonHandler bh = btn.gameObject.GetComponent<ButtonHandler>();
		if(bh == null) {
			bh = btn.gameObject.AddComponent<ButtonHandler>();
		}
		bh.done = f1;
		bh.process = f2;
		bh.dura = dura;
	}
}
