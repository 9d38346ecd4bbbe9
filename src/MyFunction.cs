/*
 * Static helpers: 2D math on Vector3 values with z ignored, a coroutine that runs an action after
 * a delay, conversion of a DateTime to whole seconds since the Unix epoch, and timing an action
 * with a stopwatch.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyFunction
{
    /// <summary>
    /// 为了将-180到180
    /// </summary> 
    /// <param name="direction"></param>
    /// <returns></returns>
    public static float Angle180(Vector3 direction)
    {
        direction.z = 0;
        if (direction.y >= 0)
        {
            return Vector3.Angle(direction, Vector3.right);
        }
        else
        {
            return Vector3.Angle(direction, Vector3.right) * (-1);
        }
    }
    /// <summary>
    /// 为了将0到360
    /// </summary> 
    /// <param name="direction"></param>
    /// <returns></returns>
    public static float Angle360(Vector3 direction)
    {
        direction.z = 0;
        if (direction.y >= 0f)
        {          
            return Vector3.Angle(direction, Vector3.right);           
        }
        else
        {
            return 360f - Vector3.Angle(direction, Vector3.right);
        }
    }

    /// <summary>
    /// 计算两个二维向量之间的距离
    /// </summary>
    public static float Distance(Vector3 pos1, Vector3 pos2)
    {
        pos1.z = 0;
        pos2.z = 0;
        return (pos1 - pos2).magnitude;
    }


    /// <summary>
    /// 延迟执行帮助方法
    /// </summary>
    /// <param name="action"></param>
    /// <param name="DelayTime"></param>
    /// <returns></returns>
    public static System.Collections.IEnumerator DelayDo(Action action, float DelayTime)
    {
        yield return new WaitForSeconds(DelayTime);
        action();
    }

    /// <summary>
    /// The epoch is moved to local time, so time is expected to be local too; the int cast drops
    /// fractional seconds.
    /// </summary>
    public static int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (int)(time - startTime).TotalSeconds;
    }

    /// <summary>
    /// The action runs synchronously between Start and Stop, and the elapsed milliseconds are
    /// logged.
    /// </summary>
    public static void PrintActionTime(System.Action action)
    {
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();

        action();

        stopwatch.Stop();
        TimeSpan timespan = stopwatch.Elapsed;
        double ms = timespan.TotalMilliseconds;
        Debug.Log(ms);
    }


}
