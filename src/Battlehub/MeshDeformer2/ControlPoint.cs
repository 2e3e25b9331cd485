/*
 * Control point used by the mesh deformer; it adds nothing to SplineControlPoint and also runs in
 * edit mode.
 */
using Battlehub.SplineEditor;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    [ExecuteInEditMode]
    public class ControlPoint : SplineControlPoint
    {
    }
}
