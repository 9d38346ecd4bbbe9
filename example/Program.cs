// The host: plays the part of Unity and of the phone. It builds the main scene in code, runs
// frames of 1/60 s, takes typed commands from standard input in place of taps and prints the
// screen as text. Tool modes (levelgen, crossword, spline) run the game's level tools instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Engine.Output = line => Console.WriteLine(line);
        // The phone has no ad to show while GAME_NO_ADS is set.
        TJAds.AdAvailable = Environment.GetEnvironmentVariable("GAME_NO_ADS") == null;
        if (args.Length > 0) return Tools.Run(args);
        MainScene.Build();
        Run(1);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }
            if (!Engine.QuitRequested) Run(1);
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Runs frames for the given seconds.</summary>
    public static void Run(float seconds)
    {
        int frames = Mathf.RoundToInt(seconds * 60);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
    }

    static void Execute(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "show": Show(); break;
            case "wait": Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); break;
            case "key":
                var key = Enum.Parse<KeyCode>(parts[1]);
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                break;
            case "call": Call(Resolve(parts[1]), parts[2], parts.Skip(3).ToArray()); break;
            case "type":
                var field = Resolve(parts[1]).GetComponent<InputField>();
                if (Refused(field.gameObject)) return;
                field.text = string.Join(" ", parts.Skip(2));
                break;
            case "drag": Drag(parts.Skip(1).ToArray()); break;
            case "scroll":
                // A drag on a loop list by dy: the content follows the finger.
                var list = Resolve(parts[1]).GetComponent<LoopScrollRect>();
                if (Refused(list.gameObject)) return;
                var drag = new PointerEventData { delta = new Vector2(0, float.Parse(parts[2], CultureInfo.InvariantCulture)) };
                list.OnBeginDrag(drag); list.OnDrag(drag); list.OnEndDrag(drag);
                break;
            case "get": Console.WriteLine(parts[1] + " " + parts[2] + " = " + Get(Resolve(parts[1]), parts[2])); break;
            default: Console.WriteLine("! unknown command " + parts[0]); break;
        }
    }

    static Transform Canvas => SceneManager.instance.MainCanvas;

    /// <summary>The open screens, bottom to top, with their shown texts, then the gold.</summary>
    static void Show()
    {
        foreach (var scene in SceneManager.SceneList.ToArray())
        {
            var screen = SceneManager.instance.Scenes[(int)scene].gameObject;
            Console.WriteLine("[" + scene + "]");
            Visit(screen, scene.ToString());
        }
        // Other roots that show text (a dialog on a canvas of its own) are above the screens.
        foreach (var root in Engine.AllObjects().OfType<GameObject>().Where(g => g.transform.parent == null && g.activeSelf && g.transform != Canvas && g.GetComponentInChildren<Text>() != null).ToArray())
        {
            Console.WriteLine("[" + root.name + "]");
            Visit(root, root.name);
        }
        Console.WriteLine("gold = " + GameManager.Gold);
    }

    /// <summary>`get path member`: a public property or field of the object or of its first component that has it.</summary>
    static object Get(GameObject g, string member)
    {
        foreach (var c in g.GetComponents<Component>().Cast<object>().Prepend(g))
        {
            var p = c.GetType().GetProperty(member);
            if (p != null) return p.GetValue(c);
            var f = c.GetType().GetField(member);
            if (f != null) return f.GetValue(c);
        }
        throw new Exception("no member " + member + " on " + g.name);
    }

    static void Visit(GameObject g, string path)
    {
        var text = g.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + path + " = " + text.text.Replace("\n", "\\n"));
        var seen = new Dictionary<string, int>();
        foreach (Transform child in g.transform)
        {
            int n = seen.TryGetValue(child.name, out var k) ? k : 0;
            seen[child.name] = n + 1;
            if (child.gameObject.activeSelf) Visit(child.gameObject, path + "/" + child.name + (n > 0 ? "[" + n + "]" : ""));
        }
    }

    /// <summary>A path starts at a screen (a child of MainCanvas) or a root object; name[i] is the
    /// i-th child of that name.</summary>
    public static GameObject Resolve(string path)
    {
        Transform t = null;
        foreach (var part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            int open = part.IndexOf('[');
            if (open > 0)
            {
                name = part.Substring(0, open);
                index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
            }
            IEnumerable<Transform> candidates = t == null
                ? Canvas.Cast<Transform>().Concat(Engine.AllObjects().OfType<GameObject>().Where(g => g.transform.parent == null).Select(g => g.transform))
                : t.Cast<Transform>();
            t = candidates.Where(c => c.name == name).Skip(index).FirstOrDefault();
            if (t == null) throw new Exception("no object " + path);
        }
        return t.gameObject;
    }

    /// <summary>A touch does not reach an object in a screen that is not the top open one, while
    /// ForbidClick is up, on a Selectable that is not interactable, or where a raycast filter on it
    /// or its parents says no.</summary>
    static bool Refused(GameObject g)
    {
        string why = null;
        SceneCtrl screen = g.GetComponentInParent<SceneCtrl>();
        if (!g.activeInHierarchy) why = "it is not shown";
        else if (Canvas.Find("ForbidClick").gameObject.activeSelf) why = "ForbidClick is up";
        else if (g.GetComponent<Selectable>() is Selectable selectable && !selectable.interactable) why = g.name + " is not interactable";
        else if (screen != null && (SceneManager.SceneList.Count == 0 || SceneManager.instance.Scenes[(int)SceneManager.CurrentScene] != screen))
            why = "its screen " + screen.name + " is not the top open one";
        else
        {
            for (var t = g.transform; t != null && why == null; t = t.parent)
            {
                foreach (var filter in t.GetComponents<ICanvasRaycastFilter>())
                {
                    if (!filter.IsRaycastLocationValid(Vector2.zero, null)) why = "a raycast filter on " + t.name + " says no";
                }
            }
        }
        if (why != null) Console.WriteLine("refused: " + why);
        return why != null;
    }

    static void Call(GameObject g, string method, string[] args)
    {
        // The method is looked up on the object, then up its parents, as a button's click reaches its screen.
        var candidates = new List<(MonoBehaviour c, MethodInfo m)>();
        for (var t = g.transform; t != null && candidates.Count == 0; t = t.parent)
        {
            candidates = t.GetComponents<MonoBehaviour>()
                .SelectMany(c => c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.Name == method && m.GetParameters().Count(p => !p.IsOptional && p.ParameterType != typeof(PointerEventData)) <= args.Length
                        && m.GetParameters().Length >= args.Length)
                    .Select(m => (c, m)))
                .ToList();
        }
        if (candidates.Count == 0) throw new Exception("no public method " + method + " on " + g.name);
        if ((g.GetComponentInParent<SceneCtrl>() != null || g.GetComponent<Selectable>() != null) && Refused(g)) return;
        var (target, info) = candidates[0];
        var ps = info.GetParameters();
        var values = new object[ps.Length];
        for (int i = 0, a = 0; i < ps.Length; i++)
        {
            var type = ps[i].ParameterType;
            if (type == typeof(PointerEventData)) values[i] = new PointerEventData();
            else if (a < args.Length) values[i] = type.IsEnum ? Enum.Parse(type, args[a++]) : Convert.ChangeType(args[a++], type, CultureInfo.InvariantCulture);
            else values[i] = ps[i].DefaultValue;
        }
        try { info.Invoke(target, values); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>Presses on the tile showing the first character, moves over the others, releases.</summary>
    static void Drag(string[] chars)
    {
        var tiles = GameScene.instance.LettersGroup.GetComponentsInChildren<Letter>();
        var path = new List<Letter>();
        foreach (var c in chars)
        {
            var tile = tiles.FirstOrDefault(l => l.Content == c && !path.Contains(l)) ?? throw new Exception("no tile " + c);
            path.Add(tile);
        }
        if (Refused(path[0].gameObject)) return;
        var cam = GameScene.instance.UICam;
        Input.mousePosition = cam.WorldToScreenPoint(path[0].transform.position);
        Input.SetKey(KeyCode.Mouse0, true);
        path[0].OnPointerDown(new PointerEventData());
        Engine.Frame();
        foreach (var tile in path.Skip(1))
        {
            Input.mousePosition = cam.WorldToScreenPoint(tile.transform.position);
            Engine.Frame();
            tile.OnPointerEnter(new PointerEventData());
            Engine.Frame();
        }
        var trail = GameScene.LR_Finger;
        Console.WriteLine("trail " + string.Join(" ", Enumerable.Range(0, trail.positionCount).Select(i => trail.GetPosition(i)).Where((p, i) => i % 10 == 0)));
        Input.SetKey(KeyCode.Mouse0, false);
        path[0].OnPointerUp(new PointerEventData());
    }
}
