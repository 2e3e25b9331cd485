/*
 * Builds a fan of arrow effects under the player tank and lays them out to show the steering
 * direction: a straight line for forward or backward, or a quarter-circle arc for the four
 * diagonal directions. The constructor makes a "DirIndicator" object under the player tank, fills
 * it with arrowCount arrows and collects each arrow's material. Only then does it publish itself
 * as the static instance. Each Arrange method shows the indicator, skips work if that direction is
 * already laid out, places the arrows, orients the parent and tints the materials. HideIndictor
 * resets LastDir to None, so the next Arrange call rebuilds the layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TankSteeringDirIndication  {

    /// <summary>
    /// None means no layout is current; ShowIndictor and HideIndictor use it to decide whether to
    /// toggle the indicator object.
    /// </summary>
    public enum DIR
    {
        None = 0,
        Forward = 1,
        Backward = 2,
        LeftForward = 3,
        RightForward = 4,
        LeftBackward = 5,
        RightBackward = 6,
    }

	//实例
	private static TankSteeringDirIndication instance;

	/// <summary>
	/// 当前指示方向
	/// </summary>
	public DIR LastDir = DIR.None;
	/// <summary>
	/// 方向箭头指示列表
	/// </summary>
	public List<GameObject> arrows;
	/// <summary>
	/// DirIndictor下面箭头材质列表
	/// </summary>
	public List<Material> arrowMats;
	/// <summary>
	/// 方向指示器
	/// </summary>
	public  GameObject dirIndicator;
	/// <summary>
	/// 箭头元素个数
	/// </summary>
	public int arrowCount = 4;
	private string arrowResPath = "Effect/tank_zhuanxiangjiantou_01";
	/// <summary>
	/// Spacing between neighbouring arrows, both along the straight line and as arc length along
	/// the curved layouts.
	/// </summary>
	private float stepLength = 4f;
	/// <summary>
	/// Total sweep of the curved layouts: the first arrow sits at 0 degrees and the last at this
	/// angle.
	/// </summary>
	private float halfCircleLineAngle = 90f;
	//箭头的局部坐标偏移
	private float offsetY = 5f;
	//倒车标记
	private bool reverse = false;
	/// <summary>
	/// Field initializers run before this body, so arrows and arrowMats are null here and the first
	/// branch of each check creates new lists.
	/// </summary>
	public TankSteeringDirIndication()
	{
		//箭头及方向指示初始化
		if (arrows == null)
		{
			arrows = new List<GameObject>();
		}
		else
		{
			arrows.Clear();
		}
		if (arrowMats == null)
		{
			arrowMats = new List<Material>();
		}
		else
		{
			arrowMats.Clear();
		}
		if (null == dirIndicator)
		{
			dirIndicator = new GameObject("DirIndicator");
		}
		// Without a player tank there is nothing to attach the indicator to, so no arrows are
		// built.
		if (null != TankPlayer.instance && null != TankPlayer.instance.transform)
		{
	        dirIndicator.transform.parent = TankPlayer.instance.transform;
			Common.AddToParent(dirIndicator.transform, TankPlayer.instance.transform);
		}
		else 
		{
			// Without a player tank the constructor stops here, leaving the lists empty and no
			// arrows created; the static instance is cleared here and set once the arrows are built.
			instance = null;
			return;
		}
		//设置方向显示的特效及材质(根据arrowCount)
		for (int i=0; i<arrowCount; i++)
		{
			// Each arrow is made from arrowResPath and reset to its parent's origin; the Arrange
			// methods later place it.
			GameObject goArrow = Common.GenerateResource(arrowResPath, ObjectState.State.Normal);
			arrows.Add(goArrow);
			Material mat = goArrow.GetComponentInChildren<Renderer>().material;
			if (mat)
			{
				arrowMats.Add(mat);
			}
			goArrow.transform.parent = dirIndicator.transform;
			goArrow.transform.localRotation = Quaternion.identity;
			goArrow.transform.localPosition = Vector3.zero;
			goArrow.transform.localScale = Vector3.one;
		}
		// Set only after every arrow exists, so GetInstance returns null until a full build has
		// run.
		instance = this;

	}

	public static TankSteeringDirIndication GetInstance()
	{
		return instance;
	}
	//-------------------------------
	//显示战车行驶方向标识
	//-------------------------------
	public void ShowIndictor()
	{
		// Activation happens only while no layout is current; once an Arrange call has set
		// LastDir, later calls leave the object's active state alone.
		if (LastDir != DIR.None)
		{
            return;
		}

		if (null != dirIndicator && !dirIndicator.gameObject.activeInHierarchy)
		{
			dirIndicator.gameObject.SetActive(true);
		}
	}

	//-------------------------------
	//隐藏战车行驶方向标识
	//-------------------------------
	public void HideIndictor()
	{
		if (LastDir == DIR.None)
		{
			return;
		}
		// Clearing LastDir lets the next Arrange call pass its same-direction check and lay the
		// arrows out again.
		LastDir = DIR.None;
		if (null!=dirIndicator && dirIndicator.gameObject.activeInHierarchy)
		{
			dirIndicator.gameObject.SetActive(false);
		}

    }

	//-------------------------------
	//按照战车的前进方向排箭头阵型
	//-------------------------------
	public void ArrangeForwardLine()
	{
		ShowIndictor();
		if (LastDir == DIR.Forward)
		{
			return;
		}

		for (int i = 0; i < arrows.Count; i++)
		{
			// Arrows run straight ahead of the tank; with stepLength 4 and offsetY 5 the z values
			// are 5, 9, 13 and 17, and each arrow keeps its current y.
			arrows[i].transform.localPosition = new Vector3(0, arrows[i].transform.localPosition.y, i * stepLength+offsetY);
			arrows[i].transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		dirIndicator.transform.localRotation = Quaternion.Euler(0,0,0);

		CheakReverse();

		LastDir = DIR.Forward;

		SetArrowsMatColor(LastDir);
  }

	//-------------------------------
	//按照战车的倒退方向排箭头阵型
	//-------------------------------
	public void ArrangeBackWardLine()
	{
		ShowIndictor();
		if (LastDir == DIR.Backward)
		{
			
			return;
		}
		for (int i = 0; i < arrows.Count; i++)
		{
			arrows[i].transform.localPosition = new Vector3(0, arrows[i].transform.localPosition.y, i * stepLength + offsetY);
			arrows[i].transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		// The same forward line is kept, and a 180 degree yaw of the parent points it behind the
		// tank.
		dirIndicator.transform.localRotation = Quaternion.Euler(0,180,0);

		CheakReverse();

		LastDir = DIR.Backward;

		SetArrowsMatColor(LastDir);
    }

	//--------------------------
	//按照战车的左前方向排箭头阵型
	//--------------------------
	public void ArrangeLeftForwardHalfCircleLine()
	{
		ShowIndictor();

		if (LastDir==DIR.LeftForward)
		{
			return;
		}

		// The sweep is split into arrowCount-1 gaps, with the divisor held at 1 for a single
		// arrow; 90 / 3 gives 30 degrees per arrow.
		float angleStep = halfCircleLineAngle / ((arrowCount - 1) > 0? arrowCount - 1:1);
		// The radius is chosen so that each angleStep of arc is stepLength long: 1440 / (2π·30) ≈
		// 7.64, and 7.64 · 0.5236 rad ≈ 4.
		float r = (360*stepLength) / (2 * Mathf.PI * angleStep);
		for (int i = 0; i < arrows.Count; i++)
		{
			float angle = i * angleStep;
			Vector3 pos = Vector3.zero;
			// The circle's centre sits at x = -r, so the arc starts at the origin and bends toward
			// -x. With r ≈ 7.64, arrow 1 at 30° lands near (-1.02, 8.82) and arrow 3 at 90° near
			// (-7.64, 12.64).
			pos.x = r * Mathf.Cos(angle * Mathf.Deg2Rad) - r;
			pos.z = (float)(r * Math.Sin(angle * Mathf.Deg2Rad))+offsetY;
			pos.y = arrows[i].transform.localPosition.y;
			arrows[i].transform.localPosition = pos;      
            // A yaw of -angle turns each arrow along the arc's tangent.
            arrows[i].transform.localEulerAngles = new Vector3(0, -angle, 0);
		}

		dirIndicator.transform.localRotation = Quaternion.Euler(0, 0, 0);

		CheakReverse();

		LastDir = DIR.LeftForward;

		SetArrowsMatColor(LastDir);
    }

	//--------------------------
	//按照战车的右前方向排箭头阵型
	//--------------------------
	public void ArrangeRightForwardHalfCircleLine()
	{
		ShowIndictor();

		if (LastDir == DIR.RightForward)
		{
			return;
		}

		float angleStep = halfCircleLineAngle / ((arrowCount - 1) > 0 ? arrowCount - 1 : 1);
		float r = (360 * stepLength) / (2 * Mathf.PI * angleStep);
		for (int i = 0; i < arrows.Count; i++)
		{
			float angle = i * angleStep;
			Vector3 pos = Vector3.zero;
			pos.x = r * Mathf.Cos(angle * Mathf.Deg2Rad) - r;
			pos.z = (float)(r * Math.Sin(angle * Mathf.Deg2Rad)) + offsetY;
			pos.y = arrows[i].transform.localPosition.y;
			arrows[i].transform.localPosition = pos;
			arrows[i].transform.localEulerAngles = new Vector3(0, -angle, 0);
		}

		// The arc is built as for left-forward; a 180 degree roll of the parent mirrors x so that
		// it bends the other way.
		dirIndicator.transform.localRotation = Quaternion.Euler(0, 0, 180);

		CheakReverse();

		LastDir = DIR.RightForward;

		SetArrowsMatColor(LastDir);
    }

	//--------------------------
	//按照战车的右后方向排箭头阵型
	//--------------------------
	public void ArrangeRightBackHalfCircleLine()
	{
		ShowIndictor();

		if (LastDir == DIR.RightBackward)
		{
			return;
		}
		float angleStep = halfCircleLineAngle / ((arrowCount - 1) > 0 ? arrowCount - 1 : 1);
		float r = (360 * stepLength) / (2 * Mathf.PI * angleStep);
		for (int i = 0; i < arrows.Count; i++)
		{
			float angle = i * angleStep;
			Vector3 pos = Vector3.zero;
			pos.x = r * Mathf.Cos(angle * Mathf.Deg2Rad) - r;
			pos.z = (float)(r * Math.Sin(angle * Mathf.Deg2Rad)) + offsetY;
			pos.y = arrows[i].transform.localPosition.y;
			arrows[i].transform.localPosition = pos;
			arrows[i].transform.localEulerAngles = new Vector3(0, -angle, 0);
		}

		// Rolling 180 degrees on z and then x equals a 180 degree yaw, so the left-bending arc
		// turns to face behind the tank.
		dirIndicator.transform.localRotation = Quaternion.Euler(180, 0, 180);

		CheakReverse();

		LastDir = DIR.RightBackward;

		SetArrowsMatColor(LastDir);
    }

	//--------------------------
	//按照战车的左后方向排箭头阵型
	//--------------------------
	public void ArrangeLeftBackHalfCircleLine()
	{
		ShowIndictor();

		if (LastDir == DIR.LeftBackward)
		{
			return;
		}
	  
		float angleStep = halfCircleLineAngle / ((arrowCount - 1) > 0 ? arrowCount - 1 : 1);
		float r = (360 * stepLength) / (2 * Mathf.PI * angleStep);
		for (int i = 0; i < arrows.Count; i++)
		{
			float angle = i * angleStep;
			Vector3 pos = Vector3.zero;
			pos.x = r * Mathf.Cos(angle * Mathf.Deg2Rad) - r;
			pos.z = (float)(r * Math.Sin(angle * Mathf.Deg2Rad)) + offsetY;
			pos.y = arrows[i].transform.localPosition.y;
			arrows[i].transform.localPosition = pos;
			arrows[i].transform.localEulerAngles = new Vector3(0, -angle, 0);
		}

		// A 180 degree turn about x negates z and y, which puts the left-bending arc behind the
		// tank.
		dirIndicator.transform.localRotation = Quaternion.Euler(180, 0, 0);

		CheakReverse();

		LastDir = DIR.LeftBackward;

		SetArrowsMatColor(LastDir);
    }

	/// <summary>
	/// Half the player collider's z size plus 2 gives a gap ahead of the hull; with no collider the
	/// value falls back to 5.
	/// </summary>
	private float SetOffsetY()
	{
		if (null!= TankPlayer.instance && null != TankPlayer.instance)
		{
			BoxCollider box = TankPlayer.instance.GetCollider();
			if (null != box)
			{
				return box.size.z/2 + 2;
			}
		}
		return 5f;
	}

	/// <summary>
	/// Uses the active terrain's sampled height if there is one. Otherwise it uses a hit on the
	/// "Ground" layer, and it returns 1 if neither gives a height.
	/// </summary>
	private float GetGourdYAtPos(Vector3 _pos)
	{
		//根据arrow的位置射线得到地面的y值
		float gourdY = 1;
		//可能就的地图是Terrain
		if (null != Terrain.activeTerrain && Terrain.activeTerrain.terrainData != null)
		{
			gourdY =  Terrain.activeTerrain.SampleHeight(_pos);
		}else
		{ 
			//否则可能是设置场景中的高低起伏地面的层名称为Ground
			RaycastHit hit;
			// The ray starts 20 units above the point and reaches 40 units down, so it finds
			// ground up to 20 units above or below.
			if (Physics.Raycast(_pos + Vector3.up*20, -Vector3.up, out hit,40, 1 << UnityEngine.LayerMask.NameToLayer("Ground"))) 
			{
		   		gourdY = hit.point.y;
		    }
		}
		return gourdY;
	}

	private void CheakReverse()
	{
	}

	/// <summary>
	/// 检测并更改方向
	/// </summary>
	public void CheckReversAndRotate()
	{
		// Adds a 180 degree yaw to whatever rotation the current layout set, so a second call
		// restores the original facing.
		dirIndicator.transform.localRotation *= Quaternion.Euler(0, 180, 0);
	}

	public void SetReverse(bool _isRev)
	{
		// Only a true argument flips the flag; false leaves it as it is.
		if (_isRev) reverse = !reverse;
	}

	public bool GetReverse()
	{
		return reverse;
	}

	public void OnDead ()
	{
        // Goes through the static instance, so it does nothing if no indicator has been fully
        // built.
        if(GetInstance() != null)
		    GetInstance().HideIndictor();
    }

	void OnDestroy ()
	{
		if (instance != null)
			instance = null;
	}

	public void OnRevive ()
	{
	}

    /// <summary>
    /// Re-grounds one arrow per frame, cycling through the list, and places its world y one unit
    /// above the sampled ground.
    /// </summary>
    IEnumerator RefreshArrowsPosY()
    {
        int arrowIndex = 0;
        while (true)
        {
            if (!dirIndicator.activeInHierarchy)
            {
                yield return null;
            }

            Vector3 arrowPos = arrows[arrowIndex].transform.position;
            arrowPos.y = GetGourdYAtPos(arrowPos) + 1;
            arrows[arrowIndex].transform.position = arrowPos;

            arrowIndex++;
            if (arrowIndex >= arrows.Count)
                arrowIndex = 0;

            yield return null;
        }
    }

	void SetArrowsMatColor(DIR _dir)
	{
	    if (arrowMats == null)
		    return;
		// Backward layouts get a yellow tint and forward ones green, both at alpha 0.4; None
		// leaves the materials unchanged.
		switch (_dir)
		{
		case DIR.Backward:
		case DIR.LeftBackward:
		case DIR.RightBackward:
		    for (int i = 1; i <= arrowMats.Count; i++)
			{
				arrowMats[i-1].SetColor("_TintColor",new Color(0.9f, 0.82f, 0.016f, 0.4f));
			}
			break;
		case DIR.Forward:
		case DIR.LeftForward:
		case DIR.RightForward:
            for (int i = 1; i <= arrowMats.Count; i++)
            {
                arrowMats[i - 1].SetColor("_TintColor",new Color(0f, 0.8f, 0f, 0.4f));
            }
            break;
		default:break;
		}
	}
}
