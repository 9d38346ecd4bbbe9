using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器：按名字添加延时或重复的回调，随帧时间（Time.deltaTime）计时。
/// </summary>
public static class TimerManager
{
    /// <summary>
    /// 一个计时器
    /// </summary>
    private class Timer
    {
        public string name;
        public float interval;
        public float elapsed;
        public bool repeat;
        public Action<object[]> callBack;
        public object[] args;
    }

    /// <summary>
    /// 挂在计时器物体上，每帧驱动所有计时器
    /// </summary>
    private class TimerRunner : MonoBehaviour
    {
        private void Update()
        {
            Tick(Time.deltaTime);
        }
    }

    private static Dictionary<string, Timer> dic_Timer = new Dictionary<string, Timer>();
    private static TimerRunner runner;

    /// <summary>
    /// 添加重复计时器：每隔 interval 秒调用一次，直到 Destroy
    /// </summary>
    /// <param name="name">名字，同名的旧计时器被替换</param>
    /// <param name="interval">间隔（秒）</param>
    /// <param name="callBack">回调，参数为 args</param>
    public static void AddTimerRepeat(string name, float interval, Action<object[]> callBack, params object[] args)
    {
        Add(name, interval, true, callBack, args);
    }

    /// <summary>
    /// 添加延时计时器：delay 秒后调用一次
    /// </summary>
    /// <param name="name">名字，同名的旧计时器被替换</param>
    /// <param name="delay">延时（秒）</param>
    /// <param name="callBack">回调，参数为 args</param>
    public static void AddDelayTimer(string name, float delay, Action<object[]> callBack, params object[] args)
    {
        Add(name, delay, false, callBack, args);
    }

    /// <summary>
    /// 移除计时器，没有这个名字时什么都不做
    /// </summary>
    public static void Destroy(string name)
    {
        dic_Timer.Remove(name);
    }

    private static void Add(string name, float interval, bool repeat, Action<object[]> callBack, object[] args)
    {
        EnsureRunner();
        Timer timer = new Timer();
        timer.name = name;
        timer.interval = interval;
        timer.elapsed = 0;
        timer.repeat = repeat;
        timer.callBack = callBack;
        timer.args = args;
        // Replaces a running timer of the same name, which starts counting again from zero.
        dic_Timer[name] = timer;
    }

    /// <summary>
    /// The runner object is made on first use, and again if something destroyed it.
    /// </summary>
    private static void EnsureRunner()
    {
        if (runner == null)
        {
            GameObject go = new GameObject("TimerManager");
            runner = go.AddComponent<TimerRunner>();
        }
    }

    private static void Tick(float deltaTime)
    {
        // A snapshot, since callbacks may add, replace or destroy timers.
        List<Timer> list = new List<Timer>(dic_Timer.Values);
        foreach (Timer timer in list)
        {
            Timer current;
            if (!dic_Timer.TryGetValue(timer.name, out current) || current != timer)
            {
                continue;
            }
            timer.elapsed += deltaTime;
            // A small tolerance, so that 60 frames of 1/60 s make a full second.
            if (timer.elapsed + 0.0001f < timer.interval)
            {
                continue;
            }
            if (timer.repeat)
            {
                timer.elapsed -= timer.interval;
            }
            else
            {
                // Removed before the call, so the callback may add a timer under the same name.
                dic_Timer.Remove(timer.name);
            }
            timer.callBack(timer.args);
        }
    }
}
