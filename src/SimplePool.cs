/*
 * Keeps pooled GameObjects in lists keyed by a string. AddPool marks a new object as in use and
 * files it under its key. Get returns the first object under the key whose ISimplePoolObj reports
 * it free and marks it in use; it returns null when the key is unknown or no object is free.
 * Objects become free again through SimplePoolObj.ReUse.
 */
using UnityEngine;
using System.Collections.Generic;

//简单对象池： 先获取,后pool
public class SimplePool {
	public static Dictionary<string,List<GameObject>> data = new Dictionary<string, List<GameObject>>();
	
	//特殊数据的预置
	public static void PreWarm(GameObject go, Vector3 v){
		SimplePoolObj s = go.AddComponent<SimplePoolObj>();
		if(s != null)
		{
			Util.Log("prewarm "+go.name);
			go.transform.position = v;
			go.SetActive(true);
		}
		
	}
	
	//go待 pool化
	public static void AddPool(string s, GameObject go){
		List<GameObject> gs = null;
		if(data.ContainsKey(s))
			gs = data[s];
		else{
			gs = new List<GameObject>();
			data[s]=gs;
		}
		SimplePoolObj lk = go.AddComponent<SimplePoolObj>();
		lk.Use();
		gs.Add(go);
	}
	
	//获取一个 可用obj
	public static GameObject Get(string s){
		if(data.ContainsKey(s))
		foreach(var go in data[s]){
			if(go !=null){
				ISimplePoolObj p = go.GetComponent<ISimplePoolObj>();
				if(p !=null && p.CanUse()){
					p.Use();
					
					return go;
				}
			}
		}
		
		return null;
	}
}
