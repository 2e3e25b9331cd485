/*
 * Adds nothing to MeshData; TrailRenderObj builds every trail quad as one.
 */
using UnityEngine;

public class TrialMeshData : MeshData
{
    
}
