/*
 * Keeps an ordered list of MeshData pieces drawn into its MeshBitch, optionally mirrored to a
 * MeshCollider, and textures them with an alpha-blended particle material. Removing a piece shifts
 * the stored offsets of every later piece so Drop and color updates keep hitting the right ranges.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectMesh : MeshBitchRender
{
	//UnityMesh
    protected MeshCollider mcollider;
    public Texture2D tex;
	public List<MeshData> meshs= new List<MeshData>();
	
	//Overrides
	public override void Awake()
	{
		base.Awake();
		// Builds the material at runtime from the shader name; DontSave keeps it out of saved
		// scenes.
		mRenderer.sharedMaterial= new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
		mRenderer.sharedMaterial.hideFlags= HideFlags.DontSave;
	}
    public void setTex()
    {
        mRenderer.sharedMaterial.SetTexture("_MainTex", tex);
    }
    public bool IsCollider
    {
        set
        {
            bool v= value;
            if(v)
            {
                mcollider = gameObject.AddComponent<MeshCollider>();
            }
            else if (mcollider)
            {
                GameObject.DestroyObject(mcollider);
            }
        }
    }
	
	//Functions
	public void AddMeshData(MeshData m)
	{
		meshs.Add(m);
		Draw(m);
		
		if(mcollider)
		{
			mcollider.sharedMesh= MeshObj;;
		}
	}

	public void RemoveMeshData(MeshData m)
	{
		int id= meshs.IndexOf(m);
		
		MeshData mTemp= m;
		// Later pieces sit after m in the buffer, so their starts move down by m's sizes; this
		// runs before Drop, which reads m's own starts.
		for(int i= id+1; i< meshs.Count; i++)
		{
			MeshData temp= meshs[i];
			temp.VertexStart-= mTemp.mVertices.Length;
			temp.ColorStart-= mTemp.mColors.Length;
			temp.TriangleStart-= mTemp.mTriangles.Length;
			temp.NormalStart-= mTemp.mNormals.Length;
			temp.UvStart-= mTemp.mUvs.Length;
		}
		
		meshs.Remove(m);
		Drop(m);
		
		if(mcollider)
		{
			mcollider.sharedMesh= MeshObj;;
		}
	}
	
	public void UpdateColor(float time)
	{
		// Piece i gets i / count, so with four pieces the oldest samples the gradient at 1 and the
		// newest at 0.25.
		for(int i= 0; i< meshs.Count; i++)
		{
			float value= i;
			value/= meshs.Count;
			meshs[i].UpdateColor(value, quadBitch);
		}
	}

    public void Clear()
    {
        meshs.Clear();
        MeshObj.Clear();
        quadBitch.Reset();
    }
}
