/*
 * Collects many MeshData pieces into shared vertex, uv, normal, color and triangle lists so they
 * can be pushed to one Unity mesh. Draw appends a piece and records where each of its arrays
 * begins. Drop removes a piece at those recorded offsets, so the offsets must still be current
 * when Drop runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshBitch
{
	//List
	public List<Vector3> mVertices;
	public List<Vector2> mUvs;
	public List<Vector3> mNormals;
	public List<Color32> mColors;
	public List<int> mTriangles;
	
	public MeshBitch()
	{
		mVertices = new List<Vector3>();
		mUvs = new List<Vector2>();
		mNormals = new List<Vector3>();
		mColors = new List<Color32>();
		mTriangles = new List<int>();
	}
	
	//Function
	public void Reset()
	{
		mVertices.Clear();
		mUvs.Clear();
		mNormals.Clear();
		mColors.Clear();
		mTriangles.Clear();
	}
	
	//Function Draw
	public virtual void Draw(MeshData data)
	{
		//Update Triangles
		int vertStart= mVertices.Count;
		// Shifts the piece's local indices by the vertices already stored, in place on data's own
		// array: with 8 vertices stored, {0,2,1,1,2,3} becomes {8,10,9,9,10,11}.
		for(int i= 0; i< data.mTriangles.Length; i++)
		{
			data.mTriangles[i]+= vertStart;
		}
		
		data.VertexStart= vertStart;
		data.UvStart= mUvs.Count;
		data.NormalStart= mNormals.Count;
		data.ColorStart= mColors.Count;
		data.TriangleStart= mTriangles.Count;
		
		mVertices.AddRange(data.mVertices);
		mUvs.AddRange(data.mUvs);
		mNormals.AddRange(data.mNormals);
		mColors.AddRange(data.mColors);
		mTriangles.AddRange(data.mTriangles);
	}
	
	public virtual void Drop(MeshData data)
	{
		// Each range is removed at the offset Draw recorded, with the piece's array lengths as
		// counts.
		mVertices.RemoveRange(data.VertexStart, data.mVertices.Length);
		mUvs.RemoveRange(data.UvStart, data.mUvs.Length);
		mNormals.RemoveRange(data.NormalStart, data.mNormals.Length);
		mColors.RemoveRange(data.ColorStart, data.mColors.Length);
		mTriangles.RemoveRange(data.TriangleStart, data.mTriangles.Length);
		
		//Reset triangles
		int vertexStart= data.mVertices.Length;
		// Triangles that followed the removed block point at vertices that moved down, so each is
		// reduced by the removed vertex count: 4 becomes 0 after dropping a four-vertex piece
		// stored before it.
		for(int i= data.TriangleStart; i< mTriangles.Count; i++)
		{
			mTriangles[i]-= vertexStart;
		}
		
	}
}
