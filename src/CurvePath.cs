/*
 * At start, appends two control points to the CurvySpline on this object, placed at the world
 * positions of point1 and point2. The first point gets handles of ±2 along x and the second ±2
 * along y.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public class CurvePath : MonoBehaviour
{

    public Transform point1;
    public Transform point2;
    private CurvySpline curvySpline;

    void Start()
    {
        curvySpline = GetComponent<CurvySpline>();
        var cp = curvySpline.Add(new Vector3[1] { point1.transform.position });
        cp[0].HandleIn = new Vector3(2, 0, 0);
        cp[0].HandleOut = new Vector3(-2, 0, 0);
        var cp2 = curvySpline.Add(new Vector3[1] { point2.transform.position });
        cp2[0].HandleIn = new Vector3(0, 2, 0);
        cp2[0].HandleOut = new Vector3(0, -2, 0);
    }

    void Update()
    {
    }
}
