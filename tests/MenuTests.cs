/*
 * Checks the menu's daily button. It cannot be used before chapter 8 is reached, and going Home
 * from the menu removes the banner.
 */
using System.Collections.Generic;
using Xunit;

public class MenuTests
{
    const string Script = "call Home Play\nwait 1\ncall Game OpenMenu\ncall Menu/Btn_Daily ChangeToDaily\nshow\ncall Menu Home\nshow\n";

    [Fact]
    public void TheDailyButtonIsLockedBeforeChapterEightAndHomeRemovesTheBanner()
    {
        // The player is in chapter 2, so no Chapter8 key exists.
        var prefs = new Dictionary<string, object> { ["Chapter"] = 2, ["Chapter1"] = 6, ["Chapter2"] = 1, ["CurrentLevel"] = "2_1" };
        var locked = HostRun.Play(Script, prefs);
        // The button is not interactable, so the call is refused and the daily screen never opens.
        Assert.Contains("refused: Btn_Daily is not interactable", locked.Of("call Menu/Btn_Daily ChangeToDaily"));
        Assert.DoesNotContain("[Daily]", locked.Output);
        Assert.Contains("[log] TJAds.RemoveBanner", locked.After("call Menu Home"));
        Assert.Contains("[Home]", locked.After("call Menu Home", "show"));

        // With Chapter8 saved, the same script opens the daily screen.
        prefs["Chapter8"] = 1;
        Assert.Contains("[Daily]", HostRun.Play(Script, prefs).Of("call Menu/Btn_Daily ChangeToDaily", "show"));
    }
}
