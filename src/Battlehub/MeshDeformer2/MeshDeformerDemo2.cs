/*
 * On each left click, casts a ray from the main camera and checks whether it hit a Scaffold of the
 * assigned MeshDeformer. If so, it turns the hit point into a curve parameter and spawns the
 * prefab. The new instance's MeshDeformerFollow gets the same spline and starts from that
 * parameter.
 */
using System.Linq;
using Battlehub.SplineEditor;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class MeshDeformerDemo2 : MonoBehaviour
    {
        public MeshDeformer MeshDeformer;
        public GameObject ObjPrefab;

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if(Physics.Raycast(ray, out hit))
                {
                    Scaffold scaffold = hit.collider.gameObject.GetComponent<Scaffold>();
                    if(scaffold)
                    {
                        // Finds the wrapper that owns the clicked scaffold, so the curve it
                        // deforms can be found.
                        ScaffoldWrapper sw = MeshDeformer.Scaffolds.Where(s => s.Obj == scaffold).FirstOrDefault();                        
                        int curveIndex = sw.CurveIndices[0];

                        // A parameter is only computed against one curve, so scaffolds that span
                        // several curves are rejected.
                        if (sw.CurveIndices.Length > 1)
                        {
                            Debug.LogError("Not Supported");
                            return;
                        }

                        Vector3 point = hit.point;
                        // Finds the parameter on curve curveIndex nearest the hit point, with a
                        // tolerance of 0.01.
                        float t = CurveUtils.GetT(MeshDeformer, curveIndex, point, 0.01f);

                        Debug.Log(t);

                        GameObject go = Instantiate(ObjPrefab);
                        MeshDeformerFollow f = go.GetComponent<MeshDeformerFollow>();
                        f.Spline = MeshDeformer;
                        // The follower's T setter multiplies by its Duration, so the unscaled
                        // parameter is passed here.
                        f.T = t;
                    }
                }
            }
        }
    }
}
