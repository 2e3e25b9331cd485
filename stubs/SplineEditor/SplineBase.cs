// Stand-in for Battlehub SplineEditor's Battlehub.SplineEditor.SplineBase: a cubic Bezier spline in the object's
// local space, with real evaluation (nothing is drawn).
//
// Points are 3 * CurveCount + 1 local positions (knot, handle, handle, knot, ...). t runs from 0 to 1 over the
// whole spline, each curve taking an equal share. GetPoint/GetVelocity/GetDirection answer in world space; GetTwist
// interpolates the twist angle (degrees) kept per knot, 0 unless set. Each point has a control point object, a child
// of the spline holding a SplineControlPoint (a subclass chosen by the spline type), at the point's local position;
// moving that object moves the point (it syncs on its Update), and SetControlPointLocal moves both.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battlehub.SplineEditor
{
    public class SplineBase : MonoBehaviour
    {
        internal readonly List<Vector3> m_Points = new List<Vector3>();
        internal readonly List<float> m_Twists = new List<float>();
        internal readonly List<SplineControlPoint> m_ControlPoints = new List<SplineControlPoint>();
        internal ControlPointMode m_Mode = ControlPointMode.Free;

        internal int CurveCount { get { return m_Points.Count < 4 ? 0 : (m_Points.Count - 1) / 3; } }

        // The component type of the control point objects.
        internal virtual Type ControlPointType { get { return typeof(SplineControlPoint); } }

        public void SetControlPointMode(ControlPointMode mode)
        {
            m_Mode = mode;
        }

        public void SetControlPointLocal(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Points.Count) return;
            m_Points[index] = position;
            if (index < m_ControlPoints.Count && m_ControlPoints[index] != null) m_ControlPoints[index].transform.localPosition = position;
        }

        public Vector3 GetPoint(float t)
        {
            int i;
            float u = Locate(t, out i);
            if (i < 0) return transform.position;
            return transform.TransformPoint(Bezier(m_Points[i], m_Points[i + 1], m_Points[i + 2], m_Points[i + 3], u));
        }

        public Vector3 GetVelocity(float t)
        {
            int i;
            float u = Locate(t, out i);
            if (i < 0) return Vector3.zero;
            return transform.localToWorldMatrix.MultiplyVector(BezierDerivative(m_Points[i], m_Points[i + 1], m_Points[i + 2], m_Points[i + 3], u));
        }

        public Vector3 GetDirection(float t)
        {
            return GetVelocity(t).normalized;
        }

        public float GetTwist(float t)
        {
            int i;
            float u = Locate(t, out i);
            if (i < 0) return 0f;
            int knot = i / 3;
            return Mathf.Lerp(Twist(knot), Twist(knot + 1), u);
        }

        float Twist(int knot)
        {
            return knot < m_Twists.Count ? m_Twists[knot] : 0f;
        }

        // The first point index of the curve that t falls in, and the parameter within it; index -1 when there is no curve.
        float Locate(float t, out int index)
        {
            int curves = CurveCount;
            if (curves == 0)
            {
                index = -1;
                return 0f;
            }
            t = Mathf.Clamp01(t) * curves;
            int c = Mathf.Min((int)t, curves - 1);
            index = c * 3;
            return t - c;
        }

        static Vector3 Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float s = 1f - t;
            return s * s * s * p0 + 3f * s * s * t * p1 + 3f * s * t * t * p2 + t * t * t * p3;
        }

        static Vector3 BezierDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float s = 1f - t;
            return 3f * s * s * (p1 - p0) + 6f * s * t * (p2 - p1) + 3f * t * t * (p3 - p2);
        }

        // Replaces the points (and knot twists) and makes the control point objects match them.
        internal void SetPoints(List<Vector3> points)
        {
            m_Points.Clear();
            m_Points.AddRange(points);
            while (m_Twists.Count < CurveCount + 1) m_Twists.Add(0f);
            if (m_Twists.Count > CurveCount + 1) m_Twists.RemoveRange(CurveCount + 1, m_Twists.Count - CurveCount - 1);
            SyncControlPoints();
        }

        void SyncControlPoints()
        {
            m_ControlPoints.RemoveAll(cp => cp == null);
            while (m_ControlPoints.Count > m_Points.Count)
            {
                SplineControlPoint last = m_ControlPoints[m_ControlPoints.Count - 1];
                m_ControlPoints.RemoveAt(m_ControlPoints.Count - 1);
                Destroy(last.gameObject);
            }
            while (m_ControlPoints.Count < m_Points.Count)
            {
                GameObject go = new GameObject("ControlPoint");
                go.transform.SetParent(transform, false);
                m_ControlPoints.Add((SplineControlPoint)go.AddComponent(ControlPointType));
            }
            for (int i = 0; i < m_Points.Count; i++)
            {
                SplineControlPoint cp = m_ControlPoints[i];
                cp.m_Spline = this;
                cp.m_Index = i;
                cp.transform.localPosition = m_Points[i];
            }
        }

        // A control point object moved: its point follows.
        internal void ControlPointMoved(int index, Vector3 localPosition)
        {
            if (index >= 0 && index < m_Points.Count) m_Points[index] = localPosition;
        }
    }
}
