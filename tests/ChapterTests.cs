using System.Collections.Generic;
using Xunit;

public class ChapterTests
{
    const string List = "Chapter/LSR_Chapter/content/Chapter(Clone)";

    [Fact]
    public void TheListStartsAtTheCurrentChapterScrollsBackAndPlaysAChaptersLevel()
    {
        var prefs = new Dictionary<string, object> { ["Chapter"] = 2, ["Chapter1"] = 6, ["Chapter2"] = 1, ["CurrentLevel"] = "2_1" };
        var run = HostRun.Play("call Home Play\nwait 1\ncall Game OpenMenu\ncall Menu OpenChapter\nwait 1\nshow\n"
            + "scroll Chapter/LSR_Chapter -300\nshow\ncall " + List + " BuildLevel\nshow\n"
            + "call " + List + "/Level(Clone)[2] Play\nwait 1\nshow\n", prefs);

        var first = run.After("call Menu OpenChapter");
        Assert.Contains(List + "/Title = 第 2 章\n  " + List + "/LvProgress = 1/5", first);
        Assert.Contains(List + "[1]/Title = 第 3 章\n  " + List + "[1]/LvProgress = -/-", first);
        Assert.DoesNotContain("第 1 章", first.Substring(0, first.IndexOf("> scroll")));

        var scrolled = run.After("scroll");
        Assert.Contains(List + "/Title = 第 1 章\n  " + List + "/LvProgress = 完成", scrolled);
        var opened = run.After("call " + List + " BuildLevel");
        Assert.Contains(List + "/Level(Clone)[4]/Title = 第 5 关", opened);
        Assert.Contains("Game/Text_CurrentLevel = 第 3 关", run.After("call " + List + "/Level(Clone)[2] Play"));
    }
}
