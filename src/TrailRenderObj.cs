/*
 * Builds one four-vertex trail quad per path segment and hands it to obj, which appends it to the
 * shared mesh.
 */
using UnityEngine;

public class TrailRenderObj
{
	//ObjectBitch
	public ObjectMesh obj;
	
	//Variables
	public float size;
	public ANode3D startNode;
	public ANode3D endNode;

    //Functions
    public void CreateQuad(Vector3 start, Vector3 end, float time, Gradient color)
    {
        TrialMeshData quad = new TrialMeshData();
        quad.mVertices = new Vector3[4];
        Vector3[] qV = quad.mVertices;
        Vector3 dir = start - end;
        Vector3 zDir = new Vector3(0, 1, 0);
        // The side offset is horizontal and perpendicular to the segment: a segment along +x gives
        // (0,0,-1), so the quad is 2·size wide; a vertical segment gives a zero offset.
        Vector3 normal = Vector3.Cross(zDir, dir).normalized;
        Vector3 offset = size * normal;     //偏移
        // With eight or more vertices already in the mesh, the far edge reuses the last two
        // vertices, the previous quad's near edge, so segments join without gaps.
        if (obj.MeshObj.vertices.Length < 8) //比较初始化标识
        {
            qV[0] = qV[1] = end;
            qV[0] += offset;
            qV[1] -= offset;
        }
        else                                //比较后初始化
        {
            qV[0] = obj.MeshObj.vertices[obj.MeshObj.vertices.Length - 2];
            qV[1] = obj.MeshObj.vertices[obj.MeshObj.vertices.Length - 1];
        }
        qV[3] = qV[2] = start;
        qV[2] += offset;
        qV[3] -= offset;
        quad.mUvs = new Vector2[4];

        // U runs to one over the segment length, so a segment of length 4 ends at 0.25.
        float length = 1.0f / dir.magnitude;
        Vector2[] qU = quad.mUvs;
        qU[0] = new Vector2(0f, 1f);
        qU[1] = new Vector2(0f, 0f);
        qU[2] = new Vector2(length, 1f);
        qU[3] = new Vector2(length, 0f);

        quad.mTriangles = new int[] { 0, 2, 1, 1, 2, 3 };
        quad.mNormals = new Vector3[] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward };
        quad.mColors = new Color32[] { color.Evaluate(0), color.Evaluate(0), color.Evaluate(0), color.Evaluate(0) };
        quad.color = color;
        quad.colorTime = time * (obj.meshs.Count + 1);
        obj.AddMeshData(quad);
    }

}
