// Stand-in for Battlehub MeshDeformer2's Battlehub.MeshDeformer2.CurveUtils: GetT finds the spline parameter t
// (over the whole spline, 0..1) of the point of one curve nearest to a world point, sampling the curve every
// 'step' of its own parameter.
using Battlehub.SplineEditor;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public static class CurveUtils
    {
        public static float GetT(SplineBase spline, int curveIndex, Vector3 point, float step)
        {
            int curves = spline.CurveCount;
            if (curves == 0) return 0f;
            curveIndex = Mathf.Clamp(curveIndex, 0, curves - 1);
            if (step <= 0f) step = 0.01f;
            float best = curveIndex / (float)curves;
            float bestDist = float.MaxValue;
            for (float u = 0f; ; u += step)
            {
                float local = Mathf.Min(u, 1f);
                float t = (curveIndex + local) / curves;
                float d = (spline.GetPoint(t) - point).sqrMagnitude;
                if (d < bestDist)
                {
                    bestDist = d;
                    best = t;
                }
                if (local >= 1f) break;
            }
            return best;
        }
    }
}
