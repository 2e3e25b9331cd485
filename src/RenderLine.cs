/*
 * Base component that caches its MeshFilter and MeshRenderer in Awake; RequireComponent makes sure
 * both exist. Draw and Render do nothing here and are overridden by MeshBitchRender.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class RenderLine : MonoBehaviour
{
	//Cache Your Components
	protected MeshFilter mMeshFt;
	protected Renderer mRenderer;
	
	//Properties
	public virtual Mesh MeshObj
	{
		get
		{
			return mMeshFt.mesh;
		}
	}
	
	public virtual Renderer RenderObj
	{
		get
		{
			return mRenderer;
		}
	}
	
	//Conts
	public virtual void Awake()
	{
		mMeshFt= gameObject.GetComponent<MeshFilter>();
		mRenderer= gameObject.GetComponent<MeshRenderer>();
	}
	
	public virtual void Draw(MeshData q)
	{
	}
	
	public virtual void Render()
	{
	}
}
