// Stand-in for the Asset-Store mesh combiner's CombinedMesh component (global namespace): Combine really merges the
// MeshObjects' meshes into one mesh on this object (no drawing; the engine stand-in's meshes are plain data).
//
// The merged mesh is in this object's local space, so every vertex keeps its world place and this object's pivot is
// kept: what KeepPosition = true and EPivotMode.Keep ask for, the only settings the game uses (both are held as
// given; RootNode too). Vertices, normals, UVs and triangles are appended source by source; the result goes
// on this object's MeshFilter (added when missing) and a MeshRenderer (added when missing) with the first source
// renderer's material (the engine stand-in has no sub-meshes). Sources without a mesh are skipped.
using System.Collections.Generic;
using UnityEngine;

public class CombinedMesh : MonoBehaviour
{
    public enum EPivotMode
    {
        Keep
    }

    public bool KeepPosition;
    public GameObject RootNode;
    public MeshFilter[] MeshObjects;
    public EPivotMode PivotMode;

    public void Combine()
    {
        List<Vector3> vertices = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uv = new List<Vector2>();
        List<int> triangles = new List<int>();
        Material material = null;
        Matrix4x4 toLocal = transform.worldToLocalMatrix;

        if (MeshObjects != null)
        {
            foreach (MeshFilter filter in MeshObjects)
            {
                if (filter == null || filter.sharedMesh == null) continue;
                Mesh src = filter.sharedMesh;
                Matrix4x4 m = toLocal * filter.transform.localToWorldMatrix;
                int offset = vertices.Count;
                Vector3[] v = src.vertices;
                Vector3[] n = src.normals;
                Vector2[] t = src.uv;
                for (int i = 0; i < v.Length; i++)
                {
                    vertices.Add(m.MultiplyPoint3x4(v[i]));
                    normals.Add(i < n.Length ? m.MultiplyVector(n[i]).normalized : Vector3.zero);
                    uv.Add(i < t.Length ? t[i] : Vector2.zero);
                }
                foreach (int index in src.triangles) triangles.Add(index + offset);
                if (material == null)
                {
                    MeshRenderer r = filter.GetComponent<MeshRenderer>();
                    if (r != null) material = r.sharedMaterial;
                }
            }
        }

        Mesh combined = new Mesh();
        combined.name = gameObject.name;
        combined.vertices = vertices.ToArray();
        combined.normals = normals.ToArray();
        combined.uv = uv.ToArray();
        combined.triangles = triangles.ToArray();

        MeshFilter target = GetComponent<MeshFilter>();
        if (target == null) target = gameObject.AddComponent<MeshFilter>();
        target.sharedMesh = combined;
        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer == null) renderer = gameObject.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
    }
}
