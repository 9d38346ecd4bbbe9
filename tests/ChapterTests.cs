/*
 * Opens the chapter list from the in-game menu. It checks which chapters the first two cells show,
 * the content offset, what scrolling back reveals, and that a level picked from a chapter's level
 * list is the one played.
 */
using System.Collections.Generic;
using Xunit;

public class ChapterTests
{
    const string List = "Chapter/LSR_Chapter/content/Chapter(Clone)";

    [Fact]
    public void TheListStartsAtTheCurrentChapterScrollsBackAndPlaysAChaptersLevel()
    {
        // Chapter 3 is current. Chapters 1 and 2 hold 6 and show as done. Chapter 3 holds 1 and
        // shows 1/5.
        var prefs = new Dictionary<string, object> { ["Chapter"] = 3, ["Chapter1"] = 6, ["Chapter2"] = 6, ["Chapter3"] = 1, ["CurrentLevel"] = "3_1" };
        var run = HostRun.Play("call Home Play\nwait 1\ncall Game OpenMenu\ncall Menu OpenChapter\nwait 1\nshow\n"
            + "get Chapter/LSR_Chapter/content anchoredPosition\n"
            + "scroll Chapter/LSR_Chapter -300\nshow\ncall " + List + " BuildLevel\nshow\n"
            + "call " + List + "/Level(Clone)[2] Play\nwait 1\nshow\n", prefs);

        // The saved chapter's cell, the second of 300 high, is at the top of the view.
        var first = run.After("call Menu OpenChapter");
        Assert.Contains(List + "/Title = 第 2 章\n  " + List + "/LvProgress = 完成", first);
        Assert.Contains(List + "[1]/Title = 第 3 章\n  " + List + "[1]/LvProgress = 1/5", first);
        // An offset of 300, one cell height, moves the first cell, chapter 2, out of view above
        // the current chapter.
        Assert.Contains("content anchoredPosition = (0.0, 300.0)", first);
        // Only the output before the scroll echo is searched, so chapter 1 must not be built until
        // the list is scrolled.
        Assert.DoesNotContain("第 1 章", first.Substring(0, first.IndexOf("> scroll")));

        // Scrolling back by 300 rebuilds the first cell as chapter 1.
        var scrolled = run.After("scroll");
        Assert.Contains(List + "/Title = 第 1 章\n  " + List + "/LvProgress = 完成", scrolled);
        var opened = run.After("call " + List + " BuildLevel");
        // BuildLevel fills the chapter's level cells; index [4] is the fifth, titled level 5.
        Assert.Contains(List + "/Level(Clone)[4]/Title = 第 5 关", opened);
        // Level(Clone)[2] is the third cell, so the game opens level 3.
        Assert.Contains("Game/Text_CurrentLevel = 第 3 关", run.After("call " + List + "/Level(Clone)[2] Play"));
    }
}
