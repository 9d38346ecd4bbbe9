// The decorations of the main scene, placed where their names say (no code of the game places
// them): themed images, the title's animation, the curtains, the promotion icon, the privacy link
// and the consent dialog with its permission rows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>Names of the themed images; each theme has a sprite Theme{N}/{name}.png.</summary>
    static readonly string[] ThemedNames = { "Background", "Btn_Start", "Btn_Start1", "BottomBar" };

    static Vector3[] PerTheme(float y) => Enumerable.Repeat(new Vector3(0, y, 0), 5).ToArray();

    static partial void WireDecorations(List<SceneCtrl> screens)
    {
        var canvas = screens[0].transform.parent;
        var home = Screen<HomeScene>(screens).transform;

        // Themed images: the background behind every screen, Home's start button (with its
        // pressed sprite), the game's bottom bar that moves up over the banner.
        var background = Child(canvas, "Background", typeof(Image)).AddComponent<ThemeCtrl>();
        background.transform.SetAsFirstSibling();
        background.needSetNativeSize = false;
        background.ThemePos = new Vector3[0];
        var start = Child(home, "Btn_Start", typeof(Image), typeof(Button)).AddComponent<ThemeCtrl>();
        start.setBtnSprite = true;
        start.ThemePos = PerTheme(-3);
        var bar = Child(Screen<GameScene>(screens).transform, "BottomBar", typeof(Image)).AddComponent<ThemeCtrlWithBanner>();
        bar.ThemePos = PerTheme(-5.9f);
        bar.ThemePosHasBanner = PerTheme(-4.9f);

        // Home's title bobs its letters, or shows the holiday title in its window.
        var title = Child(home, "Title");
        var finder = title.AddComponent<FinderAnim>();
        Fill(finder);
        title.AddComponent<EasterController>().titleFinderAnim = finder;
        Fill(title.GetComponent<EasterController>());
        Child(home, "Curtains").AddComponent<Curtains>();
        Add<TJADICON>(home, "TJADICON");

        var privacy = Child(Screen<SettingsScene>(screens).transform, "Privacy");
        privacy.AddComponent<Text>().text = "隐私政策";
        privacy.AddComponent<Underline>();
        var url = privacy.AddComponent<ClickOpenUrl>();
        url.url_android = "https://privacy.example/policy/policy-android.html";
        url.url_ios = "https://privacy.example/policy/policy-ios.html";

        // The consent dialog: a root of its own above the canvas, shown by `call GDPRDialog Show`.
        var dialog = new GameObject("GDPRDialog").AddComponent<GDPRDialog>();
        dialog.iosView = Child(dialog.transform, "IosView");
        dialog.androidView = Child(dialog.transform, "AndroidView", typeof(SizeFitter));
        dialog.iosView.SetActive(false);
        dialog.androidView.SetActive(false);
        dialog.rowsContent = Child(dialog.androidView.transform, "Rows", typeof(VerticalLayoutGroup)).transform;
        var toggle = Child(dialog.androidView.transform, "DontShow", typeof(Toggle));
        toggle.AddComponent<ToggleShow>().gos = new[] { Child(toggle.transform, "Checkmark", typeof(Image)) };
        dialog.dontShowToggle = toggle.GetComponent<Toggle>();
        dialog.rowPrefab = Add<PermissionRow>(Templates, "PermissionRow").gameObject;
        dialog.permissionFile = Resources.Load("GDPRPermissions", typeof(TextAsset)) as TextAsset;
        dialog.AddCallback(GDPR.RunCallback);
        GDPR.AddCallback(result => Engine.Report("[consent] " + result));
    }
}
