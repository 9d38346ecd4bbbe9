// The main scene, built in code as Unity would load it from the (missing) scene file: every
// serialized field the code reads is set. A small generic filler gives each empty field a child
// object of that name carrying the field's type; the lines after it set what the filler cannot
// know (array lengths, cross-references, templates, extra components, data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>Lengths of the arrays and lists that the code indexes, by "Class.field".</summary>
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        ["GameScene.Array_AnswerGroup"] = 3, ["GameScene.Sp_Combo"] = 4, ["GameScene.ConnectBoardSp"] = 4,
        ["GoldReward.Tran_Reward"] = 6, ["GoldReward.Text_Reward"] = 6, ["GoldReward.Tran_Coins"] = 3,
        ["DailyScene.Img_Medals"] = 3, ["DailyData.StarObj1"] = 3, ["DailyData.StarObj2"] = 3,
        ["ExplanationScene.Array_Points"] = 4, ["DailyScoreTip.LettersObj"] = 6, ["ShopScene.facs"] = 7,
        ["FreeGoldTipScene.needvivoHide"] = 1, ["FreeGoldTipScene.needvivoShow"] = 1, ["FinderAnim.Array_Letter"] = 3,
        ["CreateLevelScene.characters"] = 8, ["CreateLevelScene.mainWords"] = 8, ["CreateLevelScene.extraWords"] = 8,
        ["HomeScene.rotateSelfs"] = 1,
    };

    /// <summary>Components that the code fetches from the object of a field, by "Class.field".</summary>
    static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
    {
        ["HomeScene.boxegg"] = new[] { typeof(Animator) },
    };

    static readonly Dictionary<Type, Component> Singletons = new Dictionary<Type, Component>();
    public static Transform Templates;

    static GameObject Child(Transform parent, string name, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>An image with a text child, so that the screen shows it.</summary>
    static GameObject Label(Transform parent, string name, string text)
    {
        var g = Child(parent, name, typeof(Image));
        Child(g.transform, "Text", typeof(Text)).GetComponent<Text>().text = text;
        return g;
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        var g = Child(parent, name);
        var c = g.AddComponent<T>();
        Fill(c);
        return c;
    }

    /// <summary>Gives every empty serialized field of c a value: a child object named after the
    /// field with the field's component (plus a CanvasGroup and an Image, which the code fetches on
    /// many of them), a blank sprite, or a screen or manager that already exists.</summary>
    public static void Fill(Component c)
    {
        for (var type = c.GetType(); type != null && type.Namespace == null || type == typeof(LoopScrollRect); type = type.BaseType)
        {
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(HideInInspector))) continue;
                var value = f.GetValue(c);
                var ft = f.FieldType;
                string key = type.Name + "." + f.Name;
                if (ft.IsArray && (value == null || ((Array)value).Length == 0) && Lengths.TryGetValue(key, out int n))
                {
                    var arr = Array.CreateInstance(ft.GetElementType(), n);
                    for (int i = 0; i < n; i++) arr.SetValue(Make(ft.GetElementType(), c.transform, f.Name + i, key), i);
                    f.SetValue(c, arr);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Lengths.TryGetValue(key, out n))
                {
                    var list = (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < n; i++) list.Add(Make(ft.GetGenericArguments()[0], c.transform, f.Name + i, key));
                    f.SetValue(c, list);
                }
                else if (value == null || value is UnityEngine.Object o && o == null) f.SetValue(c, Make(ft, c.transform, f.Name, key));
            }
        }
    }

    static object Make(Type t, Transform parent, string name, string key)
    {
        if (t == typeof(Sprite)) return new Sprite { name = name };
        if (Singletons.TryGetValue(t, out var s)) return s;
        if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract))
        {
            var g = Child(parent, name, typeof(CanvasGroup), typeof(Image));
            foreach (var extra in Extras.TryGetValue(key, out var types) ? types : new Type[0]) g.AddComponent(extra);
            if (t == typeof(GameObject)) return g;
            if (typeof(Transform).IsAssignableFrom(t)) return g.transform;
            var c = g.GetComponent(t) ?? g.AddComponent(t);
            Fill(c);
            return c;
        }
        return null;
    }

    public static void Build()
    {
        // Each root is built inactive and activated at the end, so Awake sees its fields set.
        var manager = new GameObject("GameManager");
        manager.SetActive(false);
        var canvas = new GameObject("MainCanvas");
        canvas.SetActive(false);
        var templates = new GameObject("Templates");
        templates.SetActive(false);
        Templates = templates.transform;

        var gameManager = manager.AddComponent<GameManager>();
        Singletons[typeof(GameManager)] = gameManager;
        var audio = manager.AddComponent<AudioManager>();
        audio.AudioCp = Enumerable.Range(0, 17).Select(i => AudioClip.Create("sound" + i, 0)).ToArray();
        var sprites = manager.AddComponent<SpriteManager>();
        var keys = SpriteKeys().ToArray();
        sprites.keys = keys;
        sprites.sprites = keys.Select(k => new Sprite { name = k }).ToArray();
        var sound = manager.AddComponent<SoundManager>();
        sound.keys = Enum.GetNames(typeof(SoundManager.SoundType));
        sound.sounds = sound.keys.Select(k => AudioClip.Create(k, 0)).ToArray();
        var prefabs = manager.AddComponent<PrefabManager>();
        prefabs.keys = new string[0];
        prefabs.prefabs = new GameObject[0];

        var sceneManager = canvas.AddComponent<SceneManager>();
        sceneManager.MainCanvas = canvas.transform;
        sceneManager.ChangeAnim = canvas.AddComponent<Animation>();
        canvas.AddComponent<ScreenHelper>();

        // One inactive child per SceneName, carrying that screen's class.
        var screens = new List<SceneCtrl>();
        for (var name = SceneManager.SceneName.Game; name < SceneManager.SceneName.none; name++)
        {
            var type = typeof(SceneCtrl).Assembly.GetType(name + "Scene") ?? typeof(SceneCtrl).Assembly.GetType(name.ToString());
            if (type == null || !typeof(SceneCtrl).IsAssignableFrom(type)) type = typeof(SceneCtrl);
            var screen = Child(canvas.transform, name.ToString());
            screen.SetActive(false);
            screens.Add((SceneCtrl)screen.AddComponent(type));
            if (type != typeof(SceneCtrl)) Singletons[type] = screens[screens.Count - 1];
        }
        Wire(screens);
        foreach (var screen in screens) Fill(screen);

        var spline = new GameObject("SplineOuter");
        spline.AddComponent<CurvySpline>();

        manager.SetActive(true);
        canvas.SetActive(true);
    }

    static IEnumerable<string> SpriteKeys()
    {
        for (int i = 1; i <= 7; i++) yield return "Explanation/" + i + ".png";
        yield return "Empty_Star.png";
        for (int t = 1; t <= 5; t++)
        {
            yield return "Theme" + t + "/Empty.png";
            yield return "Theme" + t + "/Empty_Reward.png";
            foreach (var name in ThemedNames) yield return "Theme" + t + "/" + name + ".png";
        }
    }

    /// <summary>What the filler cannot know: templates, components that the code fetches,
    /// cross-references and values.</summary>
    static void Wire(List<SceneCtrl> screens)
    {
        var game = Screen<GameScene>(screens);
        game.gameObject.AddComponent<LineRenderer>();
        WirePlay(screens);
        WireChapters(screens);
        WireDaily(screens);
        WirePopups(screens);
        WireDecorations(screens);
    }

    static T Screen<T>(List<SceneCtrl> screens) where T : SceneCtrl => screens.OfType<T>().First();

    // Each part of the scene is wired in its own file.
    static partial void WirePlay(List<SceneCtrl> screens);
    static partial void WireChapters(List<SceneCtrl> screens);
    static partial void WireDaily(List<SceneCtrl> screens);
    static partial void WirePopups(List<SceneCtrl> screens);
    static partial void WireDecorations(List<SceneCtrl> screens);
}
