/*
 * Plays levels through the host. It covers the first-level walk with wrong, reversed and repeated
 * words, and finishing a chapter's last level with its gift spin. It also covers hints and
 * shuffles that cost gold or fall back to the free-gold offer.
 */
using System.Collections.Generic;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// First 1 keeps the opening explanation from showing. Chapter1 holds the reached level of
    /// chapter 1.
    /// </summary>
    static Dictionary<string, object> At(string level, int chapterLevel, int gold = 0) => new Dictionary<string, object>
    {
        ["First"] = 1, ["Chapter1"] = chapterLevel, ["CurrentLevel"] = level, ["Gold"] = gold,
    };

    [Fact]
    public void PlayingTheFirstLevelFillsRowsShakesWrongWordsAndSavesProgress()
    {
        // No prefs are given, so the explanation opens over the game and blocks Tip until it is
        // closed.
        var run = HostRun.Play("call Home Play\nwait 2\nshow\ncall Game Tip\ncall Explanation Close\n"
            + "drag 学 大\nshow\ndrag 大 学\ndrag 大 学\nshow\ndrag 生 大\ndrag 学 生\ndrag 大 学 生\nwait 3\nshow\n"
            + "call Success Continue\nwait 2\nshow\n");
        Assert.Contains("Game/Text_CurrentLevel = 第 1 关", run.Output);
        Assert.Contains("[Explanation]", run.Output);
        Assert.Contains("refused: its screen Game is not the top open one", run.Of("call Game Tip"));
        Assert.Contains("[sound] sound11", run.Of("drag 学 大"));
        // 学大 is 大学 reversed, so the game hints at the reverse order.
        Assert.Contains("反过来连试试看呐!", run.Of("drag 学 大", "show"));
        // The second drag of the same word shows its letters and says it is already found.
        Assert.Contains("Empty(Clone)[1]/text = 学", run.Of("drag 大 学", "drag 大 学", "show"));
        Assert.Contains("你已经找到这个词语啦!", run.Of("drag 大 学", "drag 大 学", "show"));
        Assert.Contains("[sound] sound11", run.Of("drag 生 大"));
        // The trail passes the three letter positions in drag order: top, lower left, lower right.
        Assert.Matches(@"trail \(-?0\.0, 1\.5, 0\.0\) \(-1\.3, -0\.[78], 0\.0\) \(1\.3, -0\.[78]", run.Of("drag 大 学 生"));
        Assert.Contains("[Success]", run.Of("drag 大 学 生", "show"));
        Assert.Contains("Game/Text_CurrentLevel = 第 2 关", run.After("call Success Continue"));
        // Finishing level 1 saves Chapter1 as 2 and makes 1_2 current.
        Assert.Equal("2", run.Prefs["Chapter1"]);
        Assert.Equal("1_2", run.Prefs["CurrentLevel"]);
    }

    [Fact]
    public void FinishingTheLastLevelOfAChapterUnlocksTheNextAndTheGiftSpinPaysGold()
    {
        // Level 1_5 is the last one of chapter 1, started with 200 gold.
        var run = HostRun.Play("call Home Play\nwait 2\ndrag 电 话\ndrag 电 视\ndrag 电 视 机\nwait 3\nshow\n"
            + "call Success Continue\ncall Success OpenGift\nwait 1\ncall GoldReward Spin\nwait 8\nshow\n", At("1_5", 5, 200));
        Assert.Contains("Success/GiftObj/Text = 礼物", run.Of("drag 电 视 机", "show"));
        Assert.Equal("2", run.Prefs["Chapter"]);
        Assert.Equal("1", run.Prefs["Chapter2"]);
        // A finished chapter holds 6, one past its five levels.
        Assert.Equal("6", run.Prefs["Chapter1"]);
        Assert.Equal("2_1", run.Prefs["CurrentLevel"]);
        Assert.Matches(@"Success/Text_ChapterReward = \+\d\d", run.Of("call GoldReward Spin", "show"));
        // The spin adds at least 30 to the 200 saved.
        Assert.True(int.Parse(run.Prefs["Gold"]) >= 230);
    }

    [Fact]
    public void HintCostsGoldOrOffersFreeGoldAndTheThirdShuffleOffersItToo()
    {
        // With 150 gold, the first Tip opens a letter and the second opens the free-gold offer.
        // The first two shuffles open nothing, while the third opens the offer.
        var run = HostRun.Play("call Home Play\nwait 2\ncall Game Tip\nshow\ncall Game Tip\nshow\ncall FreeGoldTip Close\n"
            + "drag 火 山\nshow\ncall Game Reorder\ncall Game Reorder\nshow\ncall Game Reorder\nshow\n", At("1_2", 2, 150));
        // A hint opens one letter of the word; the word is still to be found.
        Assert.Contains("EmptyAnswer(Clone)/Empty(Clone)/text = 火", run.Of("call Game Tip", "show"));
        Assert.DoesNotContain("EmptyAnswer(Clone)/Empty(Clone)[1]/text", run.Of("call Game Tip", "show"));
        Assert.Contains("EmptyAnswer(Clone)/Empty(Clone)[1]/text = 山", run.Of("drag 火 山", "show"));
        Assert.DoesNotContain("你已经找到这个词语啦!", run.Of("drag 火 山", "show"));
        Assert.Contains("[FreeGoldTip]", run.Of("call Game Tip", "call Game Tip", "show"));
        Assert.DoesNotContain("[FreeGoldTip]", run.Of("call Game Reorder", "call Game Reorder", "show"));
        Assert.Contains("[FreeGoldTip]", run.Of("call Game Reorder", "call Game Reorder", "call Game Reorder", "show"));
        // The run ends with 30 of the starting 150 gold.
        Assert.Equal("30", run.Prefs["Gold"]);
    }
}
