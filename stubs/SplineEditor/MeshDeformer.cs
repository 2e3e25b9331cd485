// Stand-in for Battlehub MeshDeformer2's Battlehub.MeshDeformer2.MeshDeformer: a spline (SplineBase) laid along an
// axis of the object's mesh, grouped into scaffolds of CurvesPerMesh curves (the deformed mesh itself is render
// data and is not built here).
//
// ResetDeformer takes the MeshFilter's mesh as Original and makes one straight curve along Axis across it (its
// bounds on that axis; a unit length when there is no mesh). Append adds a straight curve of the same length after
// the last one. Scaffolds has one wrapper per CurvesPerMesh curves, each with its curve indices and a Scaffold
// component on a child object ("Scaffold <n>"). The control point objects hold the game's
// Battlehub.MeshDeformer2.ControlPoint when the game's assembly is loaded (found by name, as the stand-ins cannot
// name the game's types), else a plain SplineControlPoint. Spacing and Approximation are held as set.
using System;
using System.Collections.Generic;
using Battlehub.SplineEditor;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class MeshDeformer : SplineBase
    {
        int m_CurvesPerMesh = 1;
        readonly List<ScaffoldWrapper> m_Scaffolds = new List<ScaffoldWrapper>();

        public Axis Axis = Axis.Z;
        public Mesh Original;
        public float Spacing;
        public int Approximation;

        public int CurvesPerMesh
        {
            get { return m_CurvesPerMesh; }
            set
            {
                m_CurvesPerMesh = Mathf.Max(1, value);
                RebuildScaffolds();
            }
        }

        public ScaffoldWrapper[] Scaffolds { get { return m_Scaffolds.ToArray(); } }

        internal override Type ControlPointType
        {
            get { return TypeResolver.Find("Battlehub.MeshDeformer2.ControlPoint", typeof(SplineControlPoint)) ?? typeof(SplineControlPoint); }
        }

        public void ResetDeformer()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            Original = filter != null ? filter.sharedMesh : null;
            Vector3 min = Vector3.zero;
            Vector3 max = AxisVector(Axis);
            if (Original != null) Original.GetBounds(Axis, out min, out max);
            if (min == max) max = min + AxisVector(Axis);
            Vector3 step = (max - min) / 3f;
            SetPoints(new List<Vector3> { min, min + step, min + 2f * step, max });
            RebuildScaffolds();
        }

        public void Append()
        {
            if (m_Points.Count < 4)
            {
                ResetDeformer();
                return;
            }
            Vector3 last = m_Points[m_Points.Count - 1];
            Vector3 step = (last - m_Points[m_Points.Count - 4]) / 3f;
            List<Vector3> points = new List<Vector3>(m_Points);
            points.Add(last + step);
            points.Add(last + 2f * step);
            points.Add(last + 3f * step);
            SetPoints(points);
            RebuildScaffolds();
        }

        internal static Vector3 AxisVector(Axis axis)
        {
            return axis == Axis.X ? Vector3.right : (axis == Axis.Y ? Vector3.up : Vector3.forward);
        }

        void RebuildScaffolds()
        {
            int curves = CurveCount;
            int count = (curves + m_CurvesPerMesh - 1) / m_CurvesPerMesh;
            while (m_Scaffolds.Count > count)
            {
                ScaffoldWrapper w = m_Scaffolds[m_Scaffolds.Count - 1];
                m_Scaffolds.RemoveAt(m_Scaffolds.Count - 1);
                if (w.Obj != null) Destroy(w.Obj.gameObject);
            }
            for (int s = 0; s < count; s++)
            {
                if (s == m_Scaffolds.Count)
                {
                    GameObject go = new GameObject("Scaffold " + s);
                    go.transform.SetParent(transform, false);
                    m_Scaffolds.Add(new ScaffoldWrapper { Obj = go.AddComponent<Scaffold>() });
                }
                int first = s * m_CurvesPerMesh;
                int n = Mathf.Min(m_CurvesPerMesh, curves - first);
                int[] indices = new int[n];
                for (int i = 0; i < n; i++) indices[i] = first + i;
                m_Scaffolds[s].CurveIndices = indices;
            }
        }
    }
}
