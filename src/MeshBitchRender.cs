/*
 * Unity component that owns one MeshBitch buffer and copies it into its MeshFilter's mesh after
 * every Draw or Drop.
 */
using UnityEngine;

public class MeshBitchRender : RenderLine
{
	//List
	public MeshBitch quadBitch;

	//Overrides
	public override void Awake()
	{
		base.Awake();
		quadBitch= new MeshBitch();
		// Marks the mesh for frequent rewrites, since Render replaces its arrays on each change.
		mMeshFt.mesh.MarkDynamic();
	}
	
	//Functions
	public override void Draw(MeshData q)
	{
		quadBitch.Draw(q);
		Render();
	}
	
	public void Drop(MeshData q)
	{
		quadBitch.Drop(q);
		Render();
	}
	
	public virtual Material MaterialObj
	{
		get
		{
			return this.mRenderer.sharedMaterial;
		}
		set
		{
			this.mRenderer.sharedMaterial= value;
		}
	}
	
	public override void Render()
	{
		if(mMeshFt)
		{
			// Clearing first lets the new vertex count differ from the old one without old
			// triangles pointing out of range.
			mMeshFt.mesh.Clear();
			mMeshFt.mesh.vertices= quadBitch.mVertices.ToArray();
			mMeshFt.mesh.colors32= quadBitch.mColors.ToArray();
			mMeshFt.mesh.triangles= quadBitch.mTriangles.ToArray();
			
			mMeshFt.mesh.normals= quadBitch.mNormals.ToArray();
			mMeshFt.mesh.uv= quadBitch.mUvs.ToArray();
		}
	}
}
