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
    public static HostRun Play(string script, Dictionary<string, object> prefs = null, params string[] args) => Run(script, prefs, false, args);

    /// <summary>Runs the script on a phone with no ad to show.</summary>
    public static HostRun PlayWithoutAds(string script, Dictionary<string, object> prefs) => Run(script, prefs, true, new string[0]);

    static HostRun Run(string script, Dictionary<string, object> prefs, bool noAds, string[] args)
    {
        var data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        if (prefs != null)
        {
            File.WriteAllLines(Path.Combine(data, "playerprefs.txt"),
                prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
        var info = new ProcessStartInfo("dotnet", args.Prepend(Path.Combine(AppContext.BaseDirectory, "Host.dll")))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = data,
        };
        info.Environment["GAME_DATA_PATH"] = data;
        if (noAds) info.Environment["GAME_NO_ADS"] = "1";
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

    /// <summary>The output after the echoes of the given commands, found one after another.</summary>
    public string After(params string[] commands)
    {
        int i = 0;
        foreach (var command in commands)
        {
            i = Output.IndexOf("> " + command, i, StringComparison.Ordinal);
            if (i < 0) return "";
            i += command.Length;
        }
        return Output.Substring(i);
    }

    /// <summary>The output between the given command's echo and the next command.</summary>
    public string Of(params string[] commands)
    {
        var rest = After(commands);
        int end = rest.IndexOf("\n> ", StringComparison.Ordinal);
        return end < 0 ? rest : rest.Substring(0, end);
    }
}
