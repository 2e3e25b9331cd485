/*
 * Builds a mesh deformer from code when the object starts. It adds the component, sets its axis to
 * Y and resets it, then calls Append twice. It then sets the curve-per-mesh, spacing and
 * approximation values and moves control point 0 in local space.
 */
using System.Linq;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class MeshDeformerDemo : MonoBehaviour
    {
        void Start()
        {
            MeshDeformer spline = gameObject.AddComponent<MeshDeformer>();
            spline.Axis = Axis.Y;
            spline.ResetDeformer();
            spline.Append();
            spline.Append();
            spline.CurvesPerMesh = 2;
            spline.Spacing = 1;
            spline.Approximation = 50;
            spline.SetControlPointLocal(0, new Vector3(-1, -4, -1));
        }
    }
}
