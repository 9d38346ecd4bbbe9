/*
 * Draws a spline with the left mouse button. A press adds a new segment to csroot at the cursor,
 * and holding the button drags that newest segment and refreshes the spline each frame.
 */
using UnityEngine;

public class TestInput : MonoBehaviour
{
    public CurvySpline csroot;
    public CurvySplineSegment lastcs;
    Vector3 posHelper;
    int index = 0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))//鼠标左键  初始化一个结点
        {
            index++;
            lastcs = csroot.Add();

            posHelper = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Z is zeroed so every point stays in the z = 0 plane, whatever the camera depth.
            posHelper.z = 0;
            lastcs.transform.position = posHelper;
        }
        if (Input.GetKey(KeyCode.Mouse0))//鼠标左键  持续编辑某个点
        {
            posHelper = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            posHelper.z = 0;
            lastcs.transform.position = posHelper;
            // Refresh rebuilds the spline after the point moves, so the curve follows the drag.
            csroot.Refresh();
		}
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {

        }
    }
}
