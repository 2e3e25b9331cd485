/*
 * Tracks when a pooled object may be handed out again. Use blocks reuse indefinitely; ReUse(t)
 * frees the object t seconds later and, if it is active, stops its effects, clears its trails and
 * deactivates it at that time.
 */
using UnityEngine;
using System.Collections;
using EffectWrap;
using PigeonCoopToolkit.Effects.Trails;

public class SimplePoolObj:MonoBehaviour, ISimplePoolObj{
	/// <summary>
	/// The Time.time after which CanUse returns true; float.MaxValue while in use.
	/// </summary>
	protected float time=0;

	
	private bool reused = false;
	
	
	public static int offCount=0;
	
	public static int bufferCount = 0;
	
	public bool CanUse(){
		if(Time.time > time){
			Util.Log(  gameObject.name+" try reuse="+time +"  now = "+ Time.time);
			return true;
		}
		return false;
	}
	
	public void Use(){

		//時限を無限遠に設定
		time = float.MaxValue;
		// Stops a pending OffParticle so that an object taken again is not switched off by its
		// earlier release.
		StopAllCoroutines();
		if(reused){
			IPoolObj p =  gameObject.GetComponent<IPoolObj>();
			if(p!=null)
				DestroyImmediate(p.GetComponent());
		}
	}

	//par、trail などの動作停止
	IEnumerator OffParticle(float f)
	{
		yield return new WaitForSeconds(f);
		EffectTools.Instance.StopEffect(gameObject);
		TrailRenderer_Base[] tr_base = gameObject.GetComponentsInChildren<TrailRenderer_Base>();
		for (int i=0; i<tr_base.Length; i++)
		{
			tr_base[i].ClearSystem(true);
		}
		gameObject.SetActive(false);
	}
	
	public void ReUse(float t){
		time = Time.time+t;
		reused = true;
		if(gameObject.activeSelf) StartCoroutine(OffParticle(t));
	}
}
