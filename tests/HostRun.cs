// Runs the host program in a process of its own with a script on standard input and a fresh
// data folder, as the game keeps much of its state in static fields.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

public class HostRun
{
    public string Output;
    public string DataPath;

    /// <summary>Runs the script; prefs, when given, are saved before the start as the game would.</summary>
    public static HostRun Play(string script, Dictionary<string, object> prefs = null, params string[] args)
    {
        var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        if (prefs != null)
        {
            File.WriteAllLines(Path.Combine(data, "playerprefs.txt"),
                prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = data,
        };
        foreach (var a in args) info.ArgumentList.Add(a);
        info.Environment["GAME_DATA_PATH"] = data;
        using var process = Process.Start(info);
        process.StandardInput.Write(script);
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEndAsync();
        if (!process.WaitForExit(120000)) process.Kill(true);
        return new HostRun { Output = output.Result, DataPath = data };
    }

    /// <summary>The saved preferences file as key to value text.</summary>
    public Dictionary<string, string> Prefs => File.ReadAllLines(Path.Combine(DataPath, "playerprefs.txt"))
        .Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[2]);

    /// <summary>The output that follows the echo of the given command line ("> call ...").</summary>
    public string After(string command)
    {
        int i = Output.IndexOf("> " + command, StringComparison.Ordinal);
        return i < 0 ? "" : Output.Substring(i);
    }
}
