// Stand-in for Battlehub MeshDeformer2's Battlehub.MeshDeformer2.Axis: the mesh axis a deformer's spline runs along.
namespace Battlehub.MeshDeformer2
{
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
