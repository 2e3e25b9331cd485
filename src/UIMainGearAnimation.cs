/*
 * Animates the gear menu on the main screen. Each click on the center button flips show, then
 * either opens the menu (wait, grow the gears, rotate them, fly the buttons out) or closes it in
 * the reverse order. Start records where each button sits in the world, and those spots are the
 * targets the buttons return to. The center collider stays disabled for the whole sequence, so a
 * new click cannot start a second one on top of it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMainGearAnimation : MonoBehaviour
{
		public GameObject centerBtn;
		public GameObject innerGear;
		public GameObject outGear;
		public GameObject[] btns;

		protected Vector3[] btnScale;
		/// <summary>
		/// World positions captured in Start; ShowBtn moves the buttons back to these.
		/// </summary>
		protected Vector3[] btnPos;
	
	public float showBtnGap = 0.2f;
	public float gearRotTime = 0.5f;
	public float gearScaleTime = 0.4f;
	public float delay=1;

	/// <summary>
	/// Starts true, so the first click plays the closing sequence.
	/// </summary>
	protected bool show = true;
	protected Collider collider;
	protected Vector3 touchPos;
	// Use this for initialization
	void Start ()
	{
			collider = centerBtn.GetComponent<Collider>();

			btnScale = new Vector3[btns.Length];
			btnPos = new Vector3[btns.Length];
			for (int i = 0; i < btns.Length; i++) {
					btnScale [i] = btns [i].transform.localScale;
					btnPos [i] = btns [i].transform.position;
			}
			
			UIEventListener.Get (centerBtn).onClick = delegate(GameObject go) {
					show = !show;
			if(show)
			{
				Play();
			}
			else
			{
				PlayReverse();
			}
			};
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Play()
	{
		base.StartCoroutine (_Play ());
	}
	public void PlayReverse()
	{
		base.StartCoroutine (_PlayReverse ());
	}
	
	IEnumerator _Play()
	{	

		collider.enabled =false;
				yield return new WaitForSeconds(delay);   
				yield return ScaleGear (false);
				yield return RotateGear (false);
				yield return ShowBtn (true);   
		collider.enabled =true;
	}
	
	IEnumerator _PlayReverse()
	{			collider.enabled =false;
		yield return new WaitForSeconds(delay);  
		yield return ShowBtn (false);   
				yield return RotateGear (true);
				yield return ScaleGear (true);  
		collider.enabled =true;
	}

		/// <summary>
		/// Changes the inner gear for half of gearScaleTime, then the outer gear for the other
		/// half, at 2/gearScaleTime units per second; with 0.4, that is 5 per second for 0.2 s, or
		/// about 1 unit each. A positive sign shrinks the gears and a negative one grows them, and
		/// the final snap to exactly 0 or 1 removes the drift left by summing frame times.
		/// </summary>
		IEnumerator ScaleGear (bool downScale)
		{
				float sign = 1f;
		if(!downScale)
			sign=-1;
		
				float speed = 1f / gearScaleTime * 2f * sign;
				float time = Time.time;
				while (Time.time - time < gearScaleTime*0.5f) {
						Vector3 t = innerGear.transform.localScale;
						t -= Vector3.one * speed * Time.deltaTime;
						innerGear.transform.localScale = t;
						yield return 0;
				}

		time = Time.time;
		while (Time.time - time < gearScaleTime*0.5f) {
			Vector3 t = outGear.transform.localScale;
			t -= Vector3.one * speed * Time.deltaTime;
			outGear.transform.localScale = t;
			yield return 0;
		}

		if(downScale)
		{
			outGear.transform.localScale = Vector3.zero;
			innerGear.transform.localScale=Vector3.zero;
		}
		else
		{outGear.transform.localScale = Vector3.one;
			innerGear.transform.localScale=Vector3.one;}
		}
	
		/// <summary>
		/// Turns the gears in opposite directions at 180/gearRotTime degrees per second, for about
		/// half a turn over gearRotTime. At the end, cv sets the inner gear's z to 180, and the
		/// other direction zeroes both gears.
		/// </summary>
		IEnumerator RotateGear(bool cv)
		{
				float sign = 1f;
		if(!cv)
			sign=-1;
		
				float speed = 180f / gearRotTime * sign;
				float time = Time.time;
				while (Time.time - time < gearRotTime) {
						Vector3 t = innerGear.transform.localEulerAngles;
						t.z -= speed * Time.deltaTime;
						innerGear.transform.localEulerAngles = t;
			
						t = outGear.transform.localEulerAngles;
						t.z += speed * Time.deltaTime;
						outGear.transform.localEulerAngles = t;
						
						yield return 0;
				}

		if(cv)
		{
			Vector3 t = innerGear.transform.localEulerAngles;
			t.z=180;
			innerGear.transform.localEulerAngles=t;
		}
		else
		{
			innerGear.transform.localEulerAngles = Vector3.zero;
			outGear.transform.localEulerAngles=Vector3.zero;
		}
		
		}
	
		/// <summary>
		/// Moves the buttons one at a time, each for showBtnGap seconds, by lerping a
		/// deltaTime/showBtnGap fraction of the remaining distance every frame, then snapping to
		/// the target. When showing, a button is activated before it moves; when hiding, it is
		/// deactivated only after reaching the center. A last wait of showBtnGap closes the
		/// sequence.
		/// </summary>
		IEnumerator ShowBtn (bool b)
		{
				for (int i = 0; i < btns.Length; i++) {
						float time = Time.time;
			Vector3 targetPos = Vector3.zero;
			if(!b)
			{targetPos = centerBtn.transform.position;
			}
			else{
				btns[i].SetActive(b);  
				targetPos = btnPos[i];
			}
						
						while (Time.time - time < showBtnGap) {
								btns [i].transform.position =Vector3.Lerp(btns[i].transform.position, targetPos, Time.deltaTime / showBtnGap); 
								yield return 0;
						}
			
			btns[i].transform.position = targetPos;
			
			if(!b)
				btns[i].SetActive(b);   
				}

				yield return new WaitForSeconds (showBtnGap);
		}
}
