/*
 * Holds two animation curves to be edited in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class MyCurve : MonoBehaviour
{

    public AnimationCurve curve1;
    public AnimationCurve curve2;
}
