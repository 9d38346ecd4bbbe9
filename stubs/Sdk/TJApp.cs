// Stand-in for the publisher SDK's app information (TJApp) and remote configuration (TJCfg):
// the store channel is taptap, ads are switched on, every module is on, data is ready at once.
using System;
using UnityEngine;

public static class TJApp
{
    /// <summary>The store channel the build is for.</summary>
    public static string channel = "taptap";

    public static void Quit()
    {
        Debug.Log("TJApp.Quit");
        Application.Quit();
    }
}

public static class TJCfg
{
    public enum ModuleType { hutui }

    public static bool adOpen = true;

    /// <summary>The configuration is always loaded, so the callback runs at once.</summary>
    public static void WaitForData(Action callback) { callback(); }

    public static bool GetModuleState(ModuleType type) { return true; }
}
