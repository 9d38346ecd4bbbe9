using System.Collections.Generic;
using Xunit;

public class MenuTests
{
    const string Script = "call Home Play\nwait 1\ncall Game OpenMenu\nget Menu/Btn_Daily interactable\ncall Menu Home\nshow\n";

    [Fact]
    public void TheDailyButtonIsLockedBeforeChapterEightAndHomeRemovesTheBanner()
    {
        var prefs = new Dictionary<string, object> { ["Chapter"] = 2, ["Chapter1"] = 6, ["Chapter2"] = 1, ["CurrentLevel"] = "2_1" };
        var locked = HostRun.Play(Script, prefs);
        Assert.Contains("Menu/Btn_Daily interactable = False", locked.Output);
        Assert.Contains("[log] TJAds.RemoveBanner", locked.After("call Menu Home"));
        Assert.Contains("[Home]", locked.After("show"));

        prefs["Chapter8"] = 1;
        Assert.Contains("Menu/Btn_Daily interactable = True", HostRun.Play(Script, prefs).Output);
    }
}
