// Stand-in for Battlehub MeshDeformer2's Battlehub.MeshDeformer2.MeshSubdivider: SubMesh would subdivide the
// deformer's mesh so that its bending looks smooth. The deformed mesh is render data, which is not built here, so
// there is nothing to subdivide: the deformer is left as it is.
namespace Battlehub.MeshDeformer2
{
    public static class MeshSubdivider
    {
        public static void SubMesh(MeshDeformer deformer)
        {
        }
    }
}
