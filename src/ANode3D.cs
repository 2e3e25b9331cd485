/*
 * One trail point; TrailRenderObj chains these through parent, from oldest toward newest.
 */
using UnityEngine;

public class ANode3D
{
	//Variables
	public Vector3 pos;
	public ANode3D parent;
}
