/*
 * Checks parts of the host that surround the play. It covers the consent dialog and its saved
 * choice, the promotion icon, and the reskin after a theme trial runs out. It also covers the
 * banner shifting the bottom bar, and the music and sound switches.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class DecorationTests
{
    [Fact]
    public void ConsentIsSavedAndDontShowAgainClosesAtOnceWithTheSavedResult()
    {
        // No records the refusal and closes the dialog. Before that, show lists the permission
        // rows, including a third one.
        var run = HostRun.Play("call GDPRDialog Show\nshow\ncall GDPRDialog No\n");
        Assert.Contains("GDPRDialog/AndroidView/Rows/PermissionRow(Clone)[2]/info1 = ", run.Of("show"));
        Assert.Contains("[consent] False", run.Of("call GDPRDialog No"));
        Assert.Equal("False", run.Prefs["GDPRDialog.Result"]);
        // The don't-show-again box starts ticked, so it is saved as True along with the result.
        Assert.Equal("True", run.Prefs["GDPRDialog.DontShowAgain"]);

        // Unticked before No: the checkmark hides and the choice is saved.
        var unticked = HostRun.Play("call GDPRDialog Show\ncall GDPRDialog/AndroidView/DontShow OnPointerClick\n"
            + "get GDPRDialog/AndroidView/DontShow/Checkmark activeSelf\ncall GDPRDialog No\n");
        Assert.Contains("activeSelf = False", unticked.Output);
        Assert.Equal("False", unticked.Prefs["GDPRDialog.DontShowAgain"]);

        // With both values saved, Show reports the saved consent at once and the dialog is never
        // shown.
        var again = HostRun.Play("call GDPRDialog Show\nshow\n", new() { ["GDPRDialog.DontShowAgain"] = "True", ["GDPRDialog.Result"] = "False" });
        Assert.Contains("[consent] False", again.Of("call GDPRDialog Show"));
        Assert.DoesNotContain("[GDPRDialog]", again.Output);
    }

    [Fact]
    public void ThePromotionIconAppearsOpensAndCloses()
    {
        // The icon is clicked, closed and clicked again.
        var run = HostRun.Play("call Home/TJADICON OnClick\ncall Home/TJADICON Close\ncall Home/TJADICON OnClick\n");
        Assert.Contains("[log] icon show", run.Output);
        Assert.Contains("icon opened", run.Of("call Home/TJADICON OnClick"));
        // Close removes the icon, so the second click finds no object to call.
        Assert.Contains("! no object Home/TJADICON", run.After("call Home/TJADICON Close"));
    }

    [Fact]
    public void AThemeChangeReskinsThemedImagesAndTheBannerMovesTheBar()
    {
        // An expired trial reverts theme 3 to 2 when Home wakes, after the background showed theme 3.
        var run = HostRun.Play("get MainCanvas/Background sprite\ncall MainCanvas CloseScene TryOutOfDate\ncall Home Play\n"
            + "get Game/BottomBar anchoredPosition3D\ncall Game CloseBannerClick\nget Game/BottomBar anchoredPosition3D\n", new()
        {
            ["TryTime"] = DateTime.Now.AddDays(-4).Ticks.ToString(), ["ChapterPay1"] = 1, ["beforeChapter"] = 2, ["ThemeID"] = 3,
            ["First"] = 1, ["Chapter1"] = 2, ["Chapter2"] = 1, ["CurrentLevel"] = "1_2",
        });
        // After the revert, the themed background is reskinned to the theme 2 sprite.
        Assert.Contains("sprite = Theme2/Background.png", run.Output);
        Assert.Contains("[log] TJAds.ShowBanner", run.Of("call Home Play"));
        Assert.Contains("anchoredPosition3D = (0.0, -4.9, 0.0)", run.Of("get Game/BottomBar anchoredPosition3D"));
        // Closing the banner lowers the bar by 1.0, from -4.9 to -5.9.
        Assert.Contains("anchoredPosition3D = (0.0, -5.9, 0.0)", run.Of("call Game CloseBannerClick", "get Game/BottomBar anchoredPosition3D"));
        Assert.Equal("2", run.Prefs["ThemeID"]);
    }

    [Fact]
    public void TheMusicSwitchMutesPlayingMusicAndTheSoundSwitchOnlyLaterSounds()
    {
        // Music is switched first and sound second, so each change can be told apart in the
        // output.
        var run = HostRun.Play("call Home OpenSettings\ncall Settings MusicSwitch\nget GameManager volume\ncall Settings SoundSwitch\ncall Settings Close\n");
        Assert.Contains("[sound] sound4 loop volume 1", run.Output);
        Assert.Contains("GameManager volume = 0", run.Of("get GameManager volume"));
        // The click of the sound switch still plays at volume 1, because muting only applies to
        // sounds played after it.
        Assert.Contains("[sound] sound0 volume 1", run.Of("call Settings SoundSwitch"));
        // The close click comes after the sound switch and plays at volume 0.
        Assert.Contains("[sound] sound1 volume 0", run.Of("call Settings Close"));
        Assert.Equal("0", run.Prefs["MusicSwitch"]);
    }
}
