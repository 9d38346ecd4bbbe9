// Tool modes of the host: the game's level tools, run as the Unity editor would run them.
//   levelgen <word list files...> --filter <file> --count <n>   CNLevelCreater writes CNLevel.txt
//   crossword <id/letters/answers[/bonus]...>                   LevelCreater lays out, CreateXML exports
//   spline <x,y[;x,y...]...>                                    TestInput draws a spline, one stroke each
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Tools
{
    public static int Run(string[] args)
    {
        var rest = args.Skip(1).ToList();
        switch (args[0])
        {
            case "levelgen": return LevelGen(rest);
            case "crossword": return Crossword(rest);
            case "spline": return Spline(rest);
        }
        Console.WriteLine("unknown mode " + args[0]);
        return 2;
    }

    static TextAsset Asset(string file) => new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };

    /// <summary>Sets the inspector fields, then runs frames until CNLevel.txt (in Application.dataPath) is written.</summary>
    static int LevelGen(List<string> args)
    {
        int f = args.IndexOf("--filter"), c = args.IndexOf("--count");
        if (f < 0 || c < 0)
        {
            Console.WriteLine("usage: levelgen <word list files...> --filter <file> --count <n>");
            return 2;
        }
        var creater = new GameObject("CNLevelCreater");
        creater.SetActive(false);
        var tool = creater.AddComponent<CNLevelCreater>();
        tool.cnText = args.Where((a, i) => i != f && i != f + 1 && i != c && i != c + 1).Select(Asset).ToList();
        tool.Filtertext = Asset(args[f + 1]);
        tool.AnswerCount = int.Parse(args[c + 1]);
        var file = Path.Combine(Application.dataPath, "CNLevel.txt");
        var before = File.GetLastWriteTimeUtc(file);
        creater.SetActive(true);
        for (int i = 0; i < 600 + tool.AnswerCount * 12 && File.GetLastWriteTimeUtc(file) == before; i++) Engine.Frame();
        if (File.GetLastWriteTimeUtc(file) == before)
        {
            Console.WriteLine("CNLevel.txt was not written");
            return 1;
        }
        Console.WriteLine("wrote " + file);
        Console.Write(File.ReadAllText(file));
        return 0;
    }

    /// <summary>Lays out each level and prints its grid; with several levels, exports those that cross.</summary>
    static int Crossword(List<string> args)
    {
        var cell = new GameObject("Cell", typeof(Image));
        cell.SetActive(false);
        new GameObject("Text", typeof(Text)).transform.SetParent(cell.transform, false);
        var creater = new GameObject("LevelCreater").AddComponent<LevelCreater>();
        creater.prefab = cell;
        foreach (var arg in args)
        {
            var p = arg.Split('/');
            // Answers ending in the digits 1-4 are the digit format, otherwise ';' separates.
            var data = p[2].IndexOfAny("1234".ToCharArray()) >= 0 ? new LevelData(p[0], p[1], p[2], p.Length > 3 ? p[3] : "") : new LevelData(p[0], p[1], p[2]);
            creater.Create(data);
            Engine.Frame();
            if (!creater.canCrossData.Contains(data))
            {
                Console.WriteLine("level " + data.level + ": does not cross (" + string.Join(" ", LevelCreater.words.Where(w => !w.inited).Select(w => w.letters)) + " unplaced)");
                continue;
            }
            Console.WriteLine("level " + data.level + ":");
            // A shared letter has one object per word on the same cell; a clash would show as '?'.
            var cells = new Dictionary<(int x, int y), string>();
            foreach (var g in creater.level.Where(g => g != null))
            {
                var at = Vector2Int((g.transform as RectTransform).anchoredPosition / 40);
                var letter = g.GetComponentInChildren<Text>().text;
                cells[at] = cells.TryGetValue(at, out var had) && had != letter ? "?" : letter;
            }
            int minX = cells.Keys.Min(k => k.x), maxX = cells.Keys.Max(k => k.x);
            for (int y = cells.Keys.Max(k => k.y); y >= cells.Keys.Min(k => k.y); y--)
            {
                var row = "";
                for (int x = minX; x <= maxX; x++) row += cells.TryGetValue((x, y), out var s) ? s : "　";
                Console.WriteLine(row.TrimEnd());
            }
        }
        if (args.Count > 1)
        {
            // CreateXML writes only over an existing file, as the editor's project had one.
            var xml = Path.Combine(Application.dataPath, "test2.xml");
            if (!File.Exists(xml)) File.WriteAllText(xml, "");
            creater.CreateXML();
            Console.WriteLine(File.ReadAllText(xml));
        }
        return 0;
    }

    static (int x, int y) Vector2Int(Vector2 v) => (Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y));

    /// <summary>Each stroke presses at its first screen point, drags through the rest and releases.</summary>
    static int Spline(List<string> args)
    {
        if (args.Count == 0)
        {
            Console.WriteLine("usage: spline <x,y[;x,y...]...>");
            return 2;
        }
        new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        var spline = new GameObject("Spline").AddComponent<CurvySpline>();
        new GameObject("TestInput").AddComponent<TestInput>().csroot = spline;
        Engine.Frame();
        foreach (var stroke in args)
        {
            var points = stroke.Split(';').Select(s => s.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
            Input.mousePosition = new Vector3(points[0][0], points[0][1], 0);
            Input.SetKey(KeyCode.Mouse0, true);
            Engine.Frame();
            foreach (var p in points.Skip(1))
            {
                Input.mousePosition = new Vector3(p[0], p[1], 0);
                Engine.Frame();
            }
            Input.SetKey(KeyCode.Mouse0, false);
            Engine.Frame();
        }
        Console.WriteLine("control points: " + string.Join(" ", spline.GetComponentsInChildren<CurvySplineSegment>().Select(s => s.transform.position)));
        var curve = spline.GetApproximation();
        Console.WriteLine("curve (" + curve.Length + " points): " + string.Join(" ", curve));
        return 0;
    }
}
