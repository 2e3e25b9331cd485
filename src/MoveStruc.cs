/*
 * Data holder pairing a start point and an end point with a float time value.
 */
using UnityEngine;

public class MoveStruc
{
	public Vector3 from;
    public Vector3 pos;
    public float time;
    public MoveStruc(Vector3 from,Vector3 pos, float f)
    {
		this.from=from;
        this.pos = pos;
        time = f;
    }
}
