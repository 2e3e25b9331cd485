/*
 * Draws a five-point radar shape as a fan mesh and animates its points growing out from the
 * centre. Callers fill points 1 to 5 through SetVector, and setting index 5 restarts the
 * animation. Animate rotates each point into its own direction, then scales the points one after
 * another from zero to full length.
 */
using UnityEngine;
using System.Collections;

public class TankPropertyRadior : MonoBehaviour 
{
	private Mesh mesh;
	private Vector3 vec = new Vector3(0,0,1f);
	
	private Vector3[] vs = new Vector3[6];
	private Vector3[] vs2 = new Vector3[6];
	private Vector3[] vs5 = new Vector3[6];
	
	/// <summary>
	/// Only index 5 starts the animation, so indices 1 to 4 must be set before it.
	/// </summary>
	public void SetVector(int i,Vector3 v)
	{
		vs5[i] = v;
		if(i == 5)
		{
			StopAllCoroutines();
			StartCoroutine(Animate());
		}
	}
	
	void Awake()
	{
		mesh = new Mesh();
		vs[0] = Vector3.zero;
		vs2[0] = Vector3.zero;
		vs5[0] = Vector3.zero;
		
		// Five triangles fan out from centre vertex 0 around outer vertices 1 to 5, closing back
		// on 1.
		int[] triangles = {0,1,2,
							0,2,3,
							0,3,4,
							0,4,5,
							0,5,1};
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
		renderer.material = Common.LoadResource("Materials/tankradior", mesh) as Material;
		filter.mesh = mesh;
		mesh.vertices = vs2;
        mesh.triangles = triangles;		
	}
	
	/// <summary>
	/// Waits one frame first. Each point i is then rotated 72*(i-1) degrees about Y, so point 1
	/// keeps its direction and point 5 turns 288 degrees. Each point then takes nine frames to
	/// grow, at j/8 = 0, 0.125 and so on up to 1.
	/// </summary>
	IEnumerator Animate()
	{
		yield return null;
		for(int i = 1 ; i < 6 ; i++)
		{
			vec = vs5[i];
			vs[i] = Quaternion.AngleAxis(72.0f * (i - 1),Vector3.up) * vec;
			vs2[i] = Vector3.zero;
		}
		
		for(int i = 1 ; i < 6 ; i++)
		{
			for(int j = 0 ;j < 9 ; j++)
			{
				yield return null;
				vs2[i] = vs[i] * ((float)j/8.0f);
				mesh.vertices = vs2;
			}	
		}
	}
	
	/// <summary>
	/// The -90 degree X rotation turns the mesh's XZ plane, where the rotated points lie, to face
	/// the XY plane of the UI layer.
	/// </summary>
	public static UnityEngine.Object CreateTankAbilityMesh()
	{
		GameObject go = new GameObject("mesh");
		go.layer = LayerMask.NameToLayer("UI");
		go.AddComponent<TankPropertyRadior>();
		go.transform.localEulerAngles = new Vector3(-90,0,0);	
		return go;	
	}
	
	void Start () 
	{
	
	}

}
