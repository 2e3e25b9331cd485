/*
 * Comparison that sorts UITank objects by depth in the main camera's space, farthest first. If
 * left's target lies at z 10 and right's at z 4, it returns -1, so left comes first.
 */
using UnityEngine;
//comparer


public class Sorter {
	//根据object distance from camera排序 距离越大 前面
	public static int SortTankDistFromCamera(UITank left, UITank right)
	{
		if (left == right)
			return 0;
		
		
		Vector3 pos1 = Camera.main.transform.InverseTransformPoint(left.target.transform.position) ;
        Vector3 pos2 = Camera.main.transform.InverseTransformPoint(right.target.transform.position);
		if(pos1.z > pos2.z ){
			return -1;
		}else if(pos1.z < pos2.z ){
			return 1;
		}else{
			return 0;
		}
	}
}
