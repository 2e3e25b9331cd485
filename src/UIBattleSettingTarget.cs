/*
 * Makes a battle UI element draggable when canDrag is set at Start. Each drag delta is added
 * straight to its local position.
 */
using UnityEngine;

public class UIBattleSettingTarget : MonoBehaviour 
{
	public UIBattleTarget targetType;
	public bool canDrag = true;
	void Start () 
	{
		if(canDrag)
		{
			UIEventListener.Get(this.gameObject).onDrag = OnDragTarget;
		}

	}
	
	void OnDragTarget(GameObject go,Vector2 delta)	
	{
		Vector3 pos = go.transform.localPosition;
		pos.x += delta.x;
		pos.y += delta.y;
		go.transform.localPosition = pos;
	}
}
