/*
 * Holds a Renderer and Transform reference, hidden from the Inspector, for other code.
 */
using UnityEngine;


public class T4MBillBObjSC:MonoBehaviour{
	[HideInInspector]public Renderer Render;
	[HideInInspector]public Transform Transf;
}
