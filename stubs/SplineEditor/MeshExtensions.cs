// Stand-in for Battlehub MeshDeformer2's Battlehub.MeshDeformer2.MeshExtensions: GetBounds gives the ends of a mesh
// along an axis, from its vertices: min and max are on the axis (other components 0), so (max - min).magnitude is
// the mesh's length along it (both zero for a mesh without vertices).
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public static class MeshExtensions
    {
        public static void GetBounds(this Mesh mesh, Axis axis, out Vector3 min, out Vector3 max)
        {
            min = Vector3.zero;
            max = Vector3.zero;
            Vector3[] vertices = mesh.vertices;
            if (vertices.Length == 0) return;
            Vector3 dir = MeshDeformer.AxisVector(axis);
            float lo = float.MaxValue, hi = float.MinValue;
            foreach (Vector3 v in vertices)
            {
                float d = Vector3.Dot(v, dir);
                if (d < lo) lo = d;
                if (d > hi) hi = d;
            }
            min = dir * lo;
            max = dir * hi;
        }
    }
}
