// Stand-in for the Curvy spline asset's CurvySpline and CurvySplineSegment: a spline is the
// ordered set of its child control points; GetApproximation samples a curve through them.
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>A control point of a CurvySpline, kept as a child object of the spline.</summary>
public class CurvySplineSegment : CurvyComponent
{
    /// <summary>Bezier handles, as offsets in the control point's own space; zero means unset.</summary>
    public Vector3 HandleIn;
    public Vector3 HandleOut;

    internal bool removed; // set by CurvySpline.Clear, ahead of the deferred Destroy
}

/// <summary>
/// A curve through its control points in child order: Catmull-Rom tangents, except where a
/// point's HandleOut/HandleIn is set, which then shapes its side of the curve as a cubic Bezier.
/// </summary>
public class CurvySpline : CurvyComponent
{
    const int SamplesPerSegment = 10;

    /// <summary>Makes a control point as a new child, at the spline's position.</summary>
    public CurvySplineSegment Add()
    {
        GameObject go = new GameObject("CP" + Transform.childCount);
        go.transform.SetParent(Transform, false);
        return go.AddComponent<CurvySplineSegment>();
    }

    /// <summary>Makes one control point per world position.</summary>
    public CurvySplineSegment[] Add(Vector3[] positions)
    {
        CurvySplineSegment[] added = new CurvySplineSegment[positions.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            added[i] = Add();
            added[i].transform.position = positions[i];
        }
        return added;
    }

    /// <summary>Removes every control point; they drop out of the curve at once.</summary>
    public void Clear()
    {
        foreach (CurvySplineSegment cp in ControlPoints())
        {
            cp.removed = true;
            Destroy(cp.gameObject);
        }
    }

    /// <summary>Nothing is cached: GetApproximation always reads the live control points.</summary>
    public void Refresh() { }

    /// <summary>World points along the curve, passing through every live control point.</summary>
    public Vector3[] GetApproximation()
    {
        List<CurvySplineSegment> cps = ControlPoints();
        List<Vector3> points = new List<Vector3>();
        int n = cps.Count;
        for (int i = 0; i + 1 < n; i++)
        {
            Vector3 p0 = cps[i].transform.position, p1 = cps[i + 1].transform.position;
            Vector3 before = i > 0 ? cps[i - 1].transform.position : p0;
            Vector3 after = i + 2 < n ? cps[i + 2].transform.position : p1;
            Vector3 c0 = cps[i].HandleOut != Vector3.zero ? cps[i].transform.TransformPoint(cps[i].HandleOut) : p0 + (p1 - before) / 6f;
            Vector3 c1 = cps[i + 1].HandleIn != Vector3.zero ? cps[i + 1].transform.TransformPoint(cps[i + 1].HandleIn) : p1 - (after - p0) / 6f;
            for (int k = 0; k < SamplesPerSegment; k++)
            {
                float t = (float)k / SamplesPerSegment, u = 1 - t;
                points.Add(p0 * (u * u * u) + c0 * (3 * u * u * t) + c1 * (3 * u * t * t) + p1 * (t * t * t));
            }
        }
        if (n > 0)
            points.Add(cps[n - 1].transform.position);
        return points.ToArray();
    }

    List<CurvySplineSegment> ControlPoints()
    {
        List<CurvySplineSegment> cps = new List<CurvySplineSegment>();
        for (int i = 0; i < Transform.childCount; i++)
        {
            CurvySplineSegment cp = Transform.GetChild(i).GetComponent<CurvySplineSegment>();
            if (cp != null && !cp.removed)
                cps.Add(cp);
        }
        return cps;
    }
}
