using UnityEngine;

/// <summary>
/// 日志输出：游戏自己的日志入口，转给 UnityEngine.Debug。
/// </summary>
public static class LogSystem
{
    /// <summary>
    /// 普通日志
    /// </summary>
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// 错误日志
    /// </summary>
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
