/*
 * Maps names set in the inspector to scene objects so the guide can look them up.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleGuideScene : MonoBehaviour {
	public static BattleGuideScene instance;
	
	[System.Serializable]
	public class BattleGuideObject
	{
		public string name;
		public GameObject gameObject;
	}
	
	public BattleGuideObject[] sceneObjects;
	
	public Dictionary<string,GameObject> objects = new Dictionary<string, GameObject>();
	
	/// <summary>
	/// Each listed object is registered and deactivated; a repeated name makes Dictionary.Add
	/// throw.
	/// </summary>
	void Awake () {
		instance = this;
		foreach(BattleGuideObject sceneObject in sceneObjects)
		{
			objects.Add(sceneObject.name,sceneObject.gameObject);
			sceneObject.gameObject.SetActive(false);
		}
	}
	
	public GameObject GetObject(string name)
	{
		if(objects.ContainsKey(name))
			return objects[name];
		// Unknown names give null.
		return null;
	}
}
