// Stand-in for Battlehub MeshDeformer2's Battlehub.MeshDeformer2.Scaffold and ScaffoldWrapper: one mesh segment of a
// MeshDeformer (a child object's component; no mesh is built) and the deformer's record of it, with the indices of
// the curves it spans.
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class Scaffold : MonoBehaviour
    {
    }

    public class ScaffoldWrapper
    {
        public Scaffold Obj;
        public int[] CurveIndices = new int[0];
    }
}
